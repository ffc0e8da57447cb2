using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and dates that an items register detail takes.
    /// </summary>
    public class RfItemRegisterDetailsFilterProperties : IRfFilterProperties
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public IEnumerable<int> ItemFilters { get; set; }
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }
}
