namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The journal a transaction was recorded in, in the order of the ledgers' source codes GJ, SJ,
    /// PJ, CD, CR and IJ.
    /// </summary>
    public enum SourceJournalTypes
    {
        General,
        Sales,
        Purchases,
        Disbursements,
        Receipts,
        Inventory,

        /// <summary>Any journal.</summary>
        NotSpecified
    }
}
