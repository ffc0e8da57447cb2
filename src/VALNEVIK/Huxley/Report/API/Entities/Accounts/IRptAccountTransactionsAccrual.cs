using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;

namespace VALNEVIK.Huxley.Report.API.Entities.Accounts
{
    /// <summary>
    /// One posting to an account: a debit or a credit, the other side null.
    /// </summary>
    public interface IRptAccountTransactionsAccrual
    {
        int AccountId { get; }
        string IdNumber { get; }
        decimal? Debit { get; }
        decimal? Credit { get; }
        string TransactionPayee { get; }
        int? CardId { get; }
        IRptJob Job { get; }
        int? CategoryId { get; }
        int? UserId { get; }
        IRptCurrency Currency { get; }
    }
}
