/*
 * Holds one supplier's reconciliation heading: card, currencies, balance, supplier terms, purchase
 * and payment history, and the four period titles, but no period amounts.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    [Serializable]
    public class RptPayablesReconciliationSummary : IRptPayablesReconciliationSummary
    {
        public int Id { get; set; }
        public IRptCardSummary CardSummary { get; set; }
        public IRptForeignCurrency ForeignCurrency { get; set; }
        /// <summary>
        /// Kept apart from ForeignCurrency, and nothing keeps the id and the object in step.
        /// </summary>
        public int? ForeignCurrencyId { get; set; }
        public IRptCurrency Currency { get; set; }
        /// <summary>
        /// Nullable here, as are HighestBillAmount and HighestPayablesBalance, while the ageing
        /// summary keeps these three as plain decimals; code moving values between the two must
        /// handle null.
        /// </summary>
        public decimal? AccountBalance { get; set; }
        public IRptAddresses Address1 { get; set; }
        public IRptAddresses Address2 { get; set; }
        public DateTime? SupplierSince { get; set; }
        public string SupplierTerms { get; set; }
        public double VolumeDiscount { get; set; }
        public string TaxIdNumber { get; set; }
        public int AvgDaysToPay { get; set; }
        public int LastPurchaseRecordId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset last purchase or payment date reads DateTime.MinValue.
        /// </summary>
        public DateTime LastPurchaseDate { get; set; }
        public string LastPurchaseIdentifier { get; set; }
        public int LastPaymentRecordId { get; set; }
        public DateTime LastPaymentDate { get; set; }
        public string LastPaymentIdentifier { get; set; }
        public decimal? HighestBillAmount { get; set; }
        public decimal? HighestPayablesBalance { get; set; }
        public string Period1Title { get; set; }
        public string Period2Title { get; set; }
        public string Period3Title { get; set; }
        public string Period4Title { get; set; }
    }
}
