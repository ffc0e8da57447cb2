/*
 * Holds one item's stock and value at one location as a serializable row, with flat location and
 * item fields and no logic.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One inventoried item at one location with its stock and value as of a date.
    /// </summary>
    [Serializable]
    public class RptItemsRegisterSummary : IRptItemsRegisterSummary
    {
        public int ItemId { get; set; }
        public int LocationId { get; set; }
        public string LocationIdentifier { get; set; }
        public string LocationName { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        /// <summary>
        /// A double quantity sits next to a decimal value, and with no decimal OnHand the class
        /// does not fit IHaveAverageCost even though it has an AverageCost.
        /// </summary>
        public double OnHandQuantity { get; set; }
        public decimal CurrentValue { get; set; }
        /// <summary>
        /// Nullable, so a missing average reads null rather than zero.
        /// </summary>
        public decimal? AverageCost { get; set; }
    }
}
