/*
 * Holds one bill's balance split into four periods, in base and foreign amounts.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    [Serializable]
    public class RptReconciliationDetailBillLines : IRptReconciliationDetailBillLines
    {
        public string BillNumber { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// DueDate may be null; Date may not.
        /// </summary>
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Every amount is nullable, unlike the receivables invoice lines, so an unset value reads
        /// null, not zero.
        /// </summary>
        public decimal? BalanceDue { get; set; }
        public decimal? BalanceDueForeign { get; set; }
        public decimal? Period1 { get; set; }
        public decimal? Period1Foreign { get; set; }
        public decimal? Period2 { get; set; }
        public decimal? Period2Foreign { get; set; }
        public decimal? Period3 { get; set; }
        public decimal? Period3Foreign { get; set; }
        public decimal? Period4 { get; set; }
        public decimal? Period4Foreign { get; set; }
    }
}
