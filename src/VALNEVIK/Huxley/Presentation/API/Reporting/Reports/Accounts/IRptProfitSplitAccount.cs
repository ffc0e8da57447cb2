namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    /// <summary>
    /// An equity account that the net profit is split across.
    /// </summary>
    public interface IRptProfitSplitAccount
    {
        int AccountRecordId { get; }
        bool IsCurrentEarnings { get; }
        bool IsRetainedEarnings { get; }
        decimal CurrentBalance { get; set; }
    }
}
