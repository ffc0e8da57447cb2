namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items
{
    /// <summary>
    /// One item's sales of one month.
    /// </summary>
    public interface IRptItemRegister
    {
    }
}
