/*
 * Holds one customer's reconciliation heading: card, foreign currency, the amount due in four
 * periods in base and foreign amounts, and the last sale and payment.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales
{
    [Serializable]
    public class RptReceivableReconciliationSummary : IRptReceivableReconciliationSummary
    {
        public int Id { get; set; }
        public IRptCardSummary CardSummary { get; set; }
        public IRptForeignCurrency ForeignCurrency { get; set; }
        /// <summary>
        /// Not computed from the four periods, so whoever fills the row must keep it consistent.
        /// </summary>
        public decimal TotalAmountDue { get; set; }
        /// <summary>
        /// The foreign amounts are plain decimals, unlike their payables counterparts, so a row
        /// with no foreign currency reads zero rather than null.
        /// </summary>
        public decimal TotalAmountDueForeign { get; set; }
        public decimal Period1 { get; set; }
        public decimal Period1Foreign { get; set; }
        public decimal Period2 { get; set; }
        public decimal Period2Foreign { get; set; }
        public decimal Period3 { get; set; }
        public decimal Period3Foreign { get; set; }
        public decimal Period4 { get; set; }
        public decimal Period4Foreign { get; set; }
        public string LastSaleIdentifier { get; set; }
        public int LastSaleEventId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date reads DateTime.MinValue.
        /// </summary>
        public DateTime LastSaleDate { get; set; }
        public string LastPaymentIdentifier { get; set; }
        public int LastPaymentEventId { get; set; }
        public DateTime LastPaymentDate { get; set; }
    }
}
