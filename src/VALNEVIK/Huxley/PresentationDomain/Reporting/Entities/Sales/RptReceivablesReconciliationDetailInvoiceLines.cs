/*
 * Holds one invoice's balance split into four periods, in base and foreign amounts.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales
{
    [Serializable]
    public class RptReceivablesReconciliationDetailInvoiceLines : IRptReceivablesReconciliationDetailInvoiceLines
    {
        public string InvoiceNumber { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Only DueDate may be null.
        /// </summary>
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Every amount is a plain decimal, unlike the payables bill lines, so an unset value reads
        /// zero and null cannot mark a missing one.
        /// </summary>
        public decimal BalanceDue { get; set; }
        public decimal BalanceDueForeign { get; set; }
        public decimal Period1 { get; set; }
        public decimal Period1Foreign { get; set; }
        public decimal Period2 { get; set; }
        public decimal Period2Foreign { get; set; }
        public decimal Period3 { get; set; }
        public decimal Period3Foreign { get; set; }
        public decimal Period4 { get; set; }
        public decimal Period4Foreign { get; set; }
    }
}
