namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One item movement with its running quantity and value.
    /// </summary>
    public interface IRptItemsRegisterDetail
    {
    }
}
