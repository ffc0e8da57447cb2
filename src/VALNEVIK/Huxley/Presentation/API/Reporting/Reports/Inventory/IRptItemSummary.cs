namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    public interface IRptItemSummary
    {
        int Id { get; }
        string ItemNumber { get; }
        string Name { get; }
    }
}
