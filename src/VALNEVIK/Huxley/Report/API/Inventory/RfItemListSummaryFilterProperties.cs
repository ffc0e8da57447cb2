/*
 * Carries the choices an item list report is filtered by: items and suppliers, product, whether
 * zero quantities stay, the kind of items, and the item custom list values.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.Inventory
{
    /// <summary>
    /// The items that an item list takes: an empty list asks nothing.
    /// </summary>
    public class RfItemListSummaryFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemsFilters { get; set; }
        public IEnumerable<int> SupplierFilters { get; set; }
        public ProductCode Product { get; set; }
        public bool IncludeZeroQuantities { get; set; }
        /// <summary>
        /// Left unset, this is AllItems, the enum's zero value.
        /// </summary>
        public IncludeItems IncludeItems { get; set; }
        /// <summary>
        /// Starts as a group with no custom list values rather than null, so it asks nothing until
        /// set.
        /// </summary>
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }
}
