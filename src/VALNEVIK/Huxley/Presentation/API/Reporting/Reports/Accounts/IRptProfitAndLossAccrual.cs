using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    /// <summary>
    /// One account of the profit and loss, with its balance over the report's range.
    /// </summary>
    public interface IRptProfitAndLossAccrual
    {
        bool IsHeader { get; }
        AccountType AccountType { get; }
        decimal Balance { get; }
    }
}
