namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    /// <summary>
    /// An equity account that the net profit is split across.
    /// </summary>
    public interface IRptProfitSplitAccount
    {
    }
}
