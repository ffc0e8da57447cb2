namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One item with its prices and costs.
    /// </summary>
    public interface IRptPriceAnalysis
    {
    }
}
