namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One inventoried item and location with its stock and value.
    /// </summary>
    public interface IRptItemsRegisterSummary
    {
    }
}
