using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and the date that an items register summary takes.
    /// </summary>
    public class RfItemRegisterSummaryFilterProperties : IRfFilterProperties
    {
        public DateTime AsOfDate { get; set; }
        public IEnumerable<int> ItemsFilters { get; set; }
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }
}
