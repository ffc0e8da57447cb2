namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items
{
    /// <summary>
    /// One item with its sales by month.
    /// </summary>
    public interface IRptItemsSalesHistory
    {
    }
}
