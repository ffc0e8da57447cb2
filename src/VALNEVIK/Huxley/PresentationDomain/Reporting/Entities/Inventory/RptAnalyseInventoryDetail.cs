using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Locations;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// The kind of order an analyse inventory detail line comes from.
    /// </summary>
    public enum AnalyseInventoryOrderType
    {
        SaleOrder = 1,
        PurchaseOrder = 2
    }

    /// <summary>
    /// One sale or purchase order line of an item, in its selling or buying units, with the item's
    /// stock, the card's contact, the line's job and location, and the item's custom values.
    /// </summary>
    [Serializable]
    public class RptAnalyseInventoryDetail : IRptAnalyseInventoryDetail
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public AnalyseInventoryOrderType OrderType { get; set; }
        public int ItemOrderType { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public RptItemSummary Item { get; set; }
        public int OrderId { get; set; }
        public string IDNumber { get; set; }
        public int CardId { get; set; }
        public string Name { get; set; }
        public DateTime DateOrdered { get; set; }
        public DateTime? DatePromised { get; set; }
        public string Note { get; set; }
        public string Terms { get; set; }
        public int? JobId { get; set; }
        public RptJob Job { get; set; }
        public decimal BuyingUnits { get; set; }
        public decimal SellingUnits { get; set; }
        public double OnHand { get; set; }
        public double OnOrder { get; set; }
        public double Committed { get; set; }
        public string Contact { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public bool Autobuild { get; set; }
        public int LocationId { get; set; }
        public string LocationName { get; set; }
        public string LocationIdentifier { get; set; }
        public IRptLocation Location { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
