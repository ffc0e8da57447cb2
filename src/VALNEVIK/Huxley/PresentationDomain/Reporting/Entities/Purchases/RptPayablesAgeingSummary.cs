/*
 * Holds one supplier's ageing row: card identity and details, the amount due split into four
 * periods with their titles, the same sums in a foreign currency, payment history and a list of
 * bill lines. Each value is set as given; nothing here totals the periods or converts between
 * currencies.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    /// <summary>
    /// One supplier's payables in one currency, totalled over its open documents.
    /// </summary>
    [Serializable]
    public class RptPayablesAgeingSummary : IRptPayablesAgeingSummary
    {
        public int Id { get; set; }
        public int CardId { get; set; }
        public string CardName { get; set; }
        public string CardIdentifier { get; set; }
        public string Identifiers { get; set; }
        public decimal TotalAmountDue { get; set; }
        /// <summary>
        /// The foreign amounts are nullable, so a row with no foreign currency can read null while
        /// the base amounts read zero.
        /// </summary>
        public decimal? TotalAmountDueForeign { get; set; }
        public decimal AccountBalance { get; set; }
        public IRptCurrency Currency { get; set; }
        /// <summary>
        /// Kept separately from ForeignCurrency, and the two are not held in step.
        /// </summary>
        public int? ForeignCurrencyId { get; set; }
        public IRptForeignCurrency ForeignCurrency { get; set; }
        /// <summary>
        /// Period1 to Period4 pair by number with Period1Title to Period4Title at the end; nothing
        /// here checks that TotalAmountDue equals their sum.
        /// </summary>
        public decimal Period1 { get; set; }
        public decimal? Period1Foreign { get; set; }
        public decimal Period2 { get; set; }
        public decimal? Period2Foreign { get; set; }
        public decimal Period3 { get; set; }
        public decimal? Period3Foreign { get; set; }
        public decimal Period4 { get; set; }
        public decimal? Period4Foreign { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public IRptAddresses Address1 { get; set; }
        public IRptAddresses Address2 { get; set; }
        public DateTime? SupplierSince { get; set; }
        public string SupplierTerms { get; set; }
        public double VolumeDiscount { get; set; }
        public string TaxIdNumber { get; set; }
        public int AvgDaysToPay { get; set; }
        public int LastPurchaseRecordId { get; set; }
        /// <summary>
        /// Non-nullable like the other last purchase and payment dates, so an unset one reads
        /// DateTime.MinValue, unlike the nullable SupplierSince.
        /// </summary>
        public DateTime LastPurchaseDate { get; set; }
        public string LastPurchaseIdentifier { get; set; }
        public int LastPaymentRecordId { get; set; }
        public DateTime LastPaymentDate { get; set; }
        public string LastPaymentIdentifier { get; set; }
        public decimal HighestBillAmount { get; set; }
        public decimal HighestPayablesBalance { get; set; }
        /// <summary>
        /// A concrete list of a memberless type, null until set.
        /// </summary>
        public List<RptAgeingDetailBillLines> AgeingDetailBillLines { get; set; }
        public string Period1Title { get; set; }
        public string Period2Title { get; set; }
        public string Period3Title { get; set; }
        public string Period4Title { get; set; }
    }
}
