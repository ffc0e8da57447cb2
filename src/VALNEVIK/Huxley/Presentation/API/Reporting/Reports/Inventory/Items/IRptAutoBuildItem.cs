namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items
{
    /// <summary>
    /// One built item and component.
    /// </summary>
    public interface IRptAutoBuildItem
    {
    }
}
