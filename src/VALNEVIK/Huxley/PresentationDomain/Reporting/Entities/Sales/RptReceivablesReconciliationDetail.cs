/*
 * Pairs a receivables reconciliation summary with its totals and invoice lines under an id.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales
{
    [Serializable]
    public class RptReceivablesReconciliationDetail : IRptReceivablesReconciliationDetail
    {
        public int Id { get; set; }
        public IRptReceivableReconciliationSummary Summary { get; set; }
        public decimal TotalAmountDue { get; set; }
        public decimal TotalAmountDueForeign { get; set; }
        /// <summary>
        /// One object, not a list, and null until set.
        /// </summary>
        public IRptReceivablesReconciliationDetailInvoiceLines DetailInvoiceLines { get; set; }
    }
}
