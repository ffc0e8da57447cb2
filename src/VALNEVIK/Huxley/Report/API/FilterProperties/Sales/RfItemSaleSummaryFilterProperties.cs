/*
 * Item sale summary filter: a grouping choice taken from RptItemSaleSummaryFilterProperties, plus
 * item and customer id lists that stay null until set.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.Services.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Sales
{
    public class RfItemSaleSummaryFilterProperties : IRfFilterProperties
    {
        public RptItemSaleSummaryFilterProperties.ItemGroupBy ItemGroupBy { get; set; }
        public IEnumerable<int> ItemFilters { get; set; }
        public IEnumerable<int> CustomerFilters { get; set; }
    }
}
