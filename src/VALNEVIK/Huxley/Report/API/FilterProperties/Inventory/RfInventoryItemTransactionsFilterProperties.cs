using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items, dates and journals that an item transactions report takes.
    /// </summary>
    public class RfInventoryItemTransactionsFilterProperties : IRfFilterProperties
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public Period13Options Period13Option { get; set; }
        public IEnumerable<int> ItemIds { get; set; }
        public RfItemFilterGroup FilterGroup { get; set; } = new RfItemFilterGroup();
    }
}
