using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// A customer's receivables in one currency; its Id is the customer's card id.
    /// </summary>
    public interface IRptReceivableReconciliationSummary
    {
        int Id { get; }
        IRptCardSummary CardSummary { get; }
        IRptForeignCurrency ForeignCurrency { get; }
    }
}
