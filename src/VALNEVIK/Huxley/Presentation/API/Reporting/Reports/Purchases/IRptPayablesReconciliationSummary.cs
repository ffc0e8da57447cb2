/*
 * A read-only view of one supplier's reconciliation summary. It holds card and address details,
 * the currency, the balance, the purchase and payment history, and the titles of four ageing
 * periods. IRptPayablesReconciliationDetail links each open document to one of these summaries.
 * The Period1 to Period4 amounts of that document's IRptReconciliationDetailBillLines sit under
 * Period1Title to Period4Title.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    /// <summary>
    /// A supplier's payables in one currency, with the supplier's details; its Id is the supplier's
    /// card id.
    /// </summary>
    public interface IRptPayablesReconciliationSummary
    {
        int Id { get; }
        IRptCardSummary CardSummary { get; }
        IRptForeignCurrency ForeignCurrency { get; }
        int? ForeignCurrencyId { get; }
        IRptCurrency Currency { get; }
        decimal? AccountBalance { get; }
        IRptAddresses Address1 { get; }
        IRptAddresses Address2 { get; }
        DateTime? SupplierSince { get; }
        string SupplierTerms { get; }
        double VolumeDiscount { get; }
        string TaxIdNumber { get; }
        int AvgDaysToPay { get; }
        /// <summary>
        /// The last purchase and the last payment each give a record id, a date and an identifier,
        /// and neither date is nullable.
        /// </summary>
        int LastPurchaseRecordId { get; }
        DateTime LastPurchaseDate { get; }
        string LastPurchaseIdentifier { get; }
        int LastPaymentRecordId { get; }
        DateTime LastPaymentDate { get; }
        string LastPaymentIdentifier { get; }
        decimal? HighestBillAmount { get; }
        decimal? HighestPayablesBalance { get; }
        string Period1Title { get; }
        string Period2Title { get; }
        string Period3Title { get; }
        string Period4Title { get; }
    }
}
