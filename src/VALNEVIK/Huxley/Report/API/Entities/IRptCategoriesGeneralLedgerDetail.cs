namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One journal line of a category with its category's balance of the account before the range.
    /// </summary>
    public interface IRptCategoriesGeneralLedgerDetail
    {
        int Id { get; }
        int? AccountId { get; }
        int? CategoryID { get; }
        decimal BeginningBalance { get; }
        decimal? Debit { get; }
        decimal? Credit { get; }
    }
}
