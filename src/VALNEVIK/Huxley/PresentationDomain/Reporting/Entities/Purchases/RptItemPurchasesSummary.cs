/*
 * Holds one item's purchase totals for one supplier and location. Beyond its report contract it
 * fits the custom list, average cost and lookup key interfaces, and RptItemPurchasesDetail derives
 * from it.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    /// <summary>
    /// An item's purchases from one supplier at one location.
    /// </summary>
    [Serializable]
    public class RptItemPurchasesSummary : IRptItemPurchasesSummary, IHaveCustomListValues, IHaveAverageCost, ILookupKey
    {
        /// <summary>
        /// Any property added or changed here also appears on every RptItemPurchasesDetail, since
        /// that class inherits this one.
        /// </summary>
        public int Id { get; set; }
        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public decimal ItemLastCost { get; set; }
        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
        /// <summary>
        /// Nullable, so purchases with no location read null; the identifier and name strings are
        /// not checked against it.
        /// </summary>
        public int? LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        public decimal Quantity { get; set; }
        public decimal PurchaseAmount { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public decimal? AverageCost { get; set; }
        public decimal OnHand { get; set; }
    }
}
