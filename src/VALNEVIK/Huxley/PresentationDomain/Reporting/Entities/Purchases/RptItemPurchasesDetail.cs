/*
 * Extends the item purchases summary with one document line, so each detail row also carries every
 * summary field, such as supplier, location, cost and custom lists.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    /// <summary>
    /// One purchase line of an item: its bill, order or quote, amounts and state.
    /// </summary>
    [Serializable]
    public class RptItemPurchasesDetail : RptItemPurchasesSummary, IRptItemPurchasesDetail
    {
        /// <summary>
        /// VoucherId and LineId are set apart from the inherited Id and ItemId, and nothing ties
        /// them together.
        /// </summary>
        public int VoucherId { get; set; }
        public DateTime DateOccurred { get; set; }
        public string Number { get; set; }
        public string SupplierInvoiceNumber { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string Memo { get; set; }
        public int LineId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// UnitAmount, PercentDiscount and ReceivedQuantity are nullable and read null when unset,
        /// while the totals and balance read zero.
        /// </summary>
        public decimal? UnitAmount { get; set; }
        public decimal? PercentDiscount { get; set; }
        public decimal ImportDutyAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal BalanceDue { get; set; }
        public PurchaseReportStatus Status { get; set; }
        public decimal? ReceivedQuantity { get; set; }
    }
}
