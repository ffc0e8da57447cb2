using System.Collections.Generic;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    /// <summary>
    /// The profit and loss rows with the profits they give and the net profit's split.
    /// </summary>
    public interface IRptProfitAndLossAccrualComposite
    {
        IEnumerable<IRptProfitAndLossAccrual> Records { get; }
        decimal GrossProfit { get; }
        decimal OperatingProfit { get; }
        decimal NetProfit { get; }
        IEnumerable<IRptProfitSplitAccount> ProfitSplitAccounts { get; }
    }
}
