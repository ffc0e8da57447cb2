/*
 * Holds one register movement of an item as a serializable row. It must be built with an amount,
 * and it keeps both flat item fields and an ItemSummary header object, which nothing here keeps in
 * step.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One item movement with the quantities before and after it and the running value.
    /// </summary>
    [Serializable]
    public class RptItemsRegisterDetail : IRptItemsRegisterDetail
    {
        /// <summary>
        /// The only constructor, so every instance starts with a non-null Amount; only a later set
        /// can make it null.
        /// </summary>
        public RptItemsRegisterDetail(decimal amount)
        {
            Amount = amount;
        }

        public decimal? Amount { get; set; }
        public int ItemId { get; set; }
        public DateTime Date { get; set; }
        public string IDNumber { get; set; }
        public string Memo { get; set; }
        public int LineType { get; set; }
        public int BusinessEventId { get; set; }
        public string AllocationMemo { get; set; }
        public string Category { get; set; }
        public decimal? StandardCost { get; set; }
        public string Source { get; set; }
        public decimal CurrentValue { get; set; }
        /// <summary>
        /// The quantities are doubles while CurrentValue and Amount are decimals; the three
        /// quantities are stored as given, and the class does not compute one from the others.
        /// </summary>
        public double OnHandQuantity { get; set; }
        public double StartQuantity { get; set; }
        public double QuantityChanged { get; set; }
        public RptItemsRegisterDetailHeader ItemSummary { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
