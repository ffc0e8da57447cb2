/*
 * Holds one count sheet row for an item at a location. Besides the report interface, it serves as
 * a lookup key and, through its three custom list strings, as an IHaveCustomListValues row, so
 * code typed to those interfaces can read and fill it.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One inventoried item at one location, with its stock to count against.
    /// </summary>
    [Serializable]
    public class RptInventoryCountSheet : IRptInventoryCountSheet, ILookupKey, IHaveCustomListValues
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public int LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        /// <summary>
        /// QuantityOnHand and LocationOnHand are set separately, and the class does not derive one
        /// from the other.
        /// </summary>
        public decimal QuantityOnHand { get; set; }
        public decimal LocationOnHand { get; set; }
        public string Units { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
