/*
 * Carries one row of an item list summary as plain settable properties with no logic of its own;
 * the Serializable attribute lets the row, with its location, be serialized as a whole.
 */
using System;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    /// <summary>
    /// One item at one location, or at none, with its kinds, supplier and quantity on hand.
    /// </summary>
    [Serializable]
    public class RptItemListSummary : IRptItemListSummary, IHaveCustomListValues
    {
        public int Id { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public bool IsActive { get; set; }
        public bool IsBought { get; set; }
        public bool IsSold { get; set; }
        public bool IsInventoried { get; set; }
        public int? SupplierId { get; set; }
        public RptLocation Location { get; set; }
        public decimal? QuantityOnHand { get; set; }
        /// <summary>
        /// The three custom list values stay null until set, like every reference property here.
        /// </summary>
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
