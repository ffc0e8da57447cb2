namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// The item list rows with the item custom lists and fields, and whether the file has several
    /// locations.
    /// </summary>
    public interface IRptItemListSummaryComposite : IRptComposite<IRptItemListSummary>
    {
        bool HasMultipleLocations { get; }
    }
}
