namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One inventory journal line of an item.
    /// </summary>
    public interface IRptItemTransactions
    {
    }
}
