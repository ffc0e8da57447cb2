/*
 * Plain data row for one supplier payment applied to a purchase, with supplier, currency, cheque,
 * purchase and year-to-date figures. Every property is a settable auto-property with no derived
 * values. BalanceDue is therefore whatever is assigned, not total minus applied as in
 * RptItemSaleSummary.
 */
#region

using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Report.API.Entities;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    public class RptSupplierPaymentHistory : IRptSupplierPaymentHistory
    {
        public IRptCardSummary Supplier { get; set; }
        public IRptCurrency Currency { get; set; }
        public int Id { get; set; }
        public int PaymentEventId { get; set; }
        /// <summary>
        /// Nullable ids, so a payment row may carry no linked purchase or order.
        /// </summary>
        public int? PurchaseEventId { get; set; }
        public int? PurchaseOrderId { get; set; }
        public string ChequeNo { get; set; }
        public DateTime ChequeDate { get; set; }
        public string PONo { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? SessionDate { get; set; }
        public string SupplierInvoiceNo { get; set; }
        public decimal PurchaseTotalAmount { get; set; }
        public decimal AmountApplied { get; set; }
        public decimal BalanceDue { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public decimal? YTDDisounts { get; set; }
        public decimal? YTDDebits { get; set; }
        public int CategoryId { get; set; }
        public string Memo { get; set; }
        public string Payee { get; set; }
        public int UserId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string ForeignCurrencyCode { get; set; }
        public bool IsCredit { get; set; }

        /// <summary>
        /// IAmount counterparts of the decimal totals above. Nothing here keeps each pair in step,
        /// so both must be assigned for them to agree.
        /// </summary>
        public IAmount PurchaseTotalAmountValue { get; set; }
        public IAmount AmountAppliedValue { get; set; }
        public IAmount BalanceDueValue { get; set; }
        public IAmount YTDDisountsValue { get; set; }
        public IAmount YTDDebitsValue { get; set; }
    }
}
