namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The journal a transaction was recorded in.
    /// </summary>
    public enum SourceJournalTypes
    {
        General = 1,
        Disbursements = 2,
        Receipts = 3,
        Sales = 4,
        Purchases = 5,
        Inventory = 6
    }
}
