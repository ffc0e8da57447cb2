/*
 * Links one supplier's card summary, reconciliation summary and bill lines under an id.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases
{
    [Serializable]
    public class RptPayablesReconciliationDetail : IRptPayablesReconciliationDetail
    {
        public int Id { get; set; }
        public IRptCardSummary CardSummary { get; set; }
        public IRptPayablesReconciliationSummary Summary { get; set; }
        /// <summary>
        /// A single object, not a list; like the other references, it is null until set.
        /// </summary>
        public IRptReconciliationDetailBillLines ReconciliationDetailBillLines { get; set; }
    }
}
