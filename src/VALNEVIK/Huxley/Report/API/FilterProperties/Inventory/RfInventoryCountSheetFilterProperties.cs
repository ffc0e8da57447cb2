/*
 * Settable filter for an inventory count sheet: lists of item and location ids, flags that include
 * zero quantities and inactive items or locations, and custom list values.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and locations that a count sheet takes.
    /// </summary>
    public class RfInventoryCountSheetFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemIds { get; set; }
        public IEnumerable<int> LocationIds { get; set; }
        public bool IncludeZeroQuantities { get; set; }
        public bool IncludeInactiveItems { get; set; }
        public bool IncludeInactiveLocations { get; set; }
        /// <summary>
        /// Starts as an empty group, so callers can set its fields without creating one; the two id
        /// lists, unlike it, start null.
        /// </summary>
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }
}
