using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and months that an items sales history takes.
    /// </summary>
    public class RfItemSalesHistoryFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemFilters { get; set; }
        public RfItemFilterGroup FilterGroup { get; set; } = new RfItemFilterGroup();
        public DateTime StartDate { get; set; }
    }
}
