namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    /// <summary>
    /// One journal line of the general ledger detail, with its account's opening and closing.
    /// </summary>
    public interface IRptGeneralLedgerDetail
    {
        int Id { get; }
        int AccountId { get; }
        int BusinessEventId { get; }
    }
}
