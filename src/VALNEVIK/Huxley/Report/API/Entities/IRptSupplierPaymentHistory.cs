using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One amount that a supplier payment applies to a bill or an order.
    /// </summary>
    public interface IRptSupplierPaymentHistory
    {
        IRptCardSummary Supplier { get; }
        IRptCurrency Currency { get; }
        string ChequeNo { get; }
        IAmount AmountAppliedValue { get; }
        DateTime? SessionDate { get; }
        string PONo { get; }
        string SupplierInvoiceNo { get; }
        string Memo { get; }
        string Payee { get; }
        int UserId { get; }
        int CategoryId { get; }
    }
}
