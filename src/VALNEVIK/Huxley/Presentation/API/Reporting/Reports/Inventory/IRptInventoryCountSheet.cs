namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One item and location to count.
    /// </summary>
    public interface IRptInventoryCountSheet
    {
    }
}
