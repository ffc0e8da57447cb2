using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    /// <summary>
    /// One open purchase document of a payables reconciliation.
    /// </summary>
    public interface IRptPayablesReconciliationDetail
    {
        int Id { get; }
        IRptCardSummary CardSummary { get; }
        IRptPayablesReconciliationSummary Summary { get; }
        IRptReconciliationDetailBillLines ReconciliationDetailBillLines { get; }
    }
}
