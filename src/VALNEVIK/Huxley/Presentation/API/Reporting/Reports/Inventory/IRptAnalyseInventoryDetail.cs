namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One sale or purchase order line of an item.
    /// </summary>
    public interface IRptAnalyseInventoryDetail
    {
    }
}
