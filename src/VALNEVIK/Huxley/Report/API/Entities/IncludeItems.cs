namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// The kind of items an item list takes.
    /// </summary>
    public enum IncludeItems
    {
        AllItems,
        BoughtItems,
        SoldItems,
        Inventoried
    }
}
