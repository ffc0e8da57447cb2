namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory
{
    /// <summary>
    /// One item and location with its on-hand, committed and on-order quantities.
    /// </summary>
    public interface IRptAnalyseInventorySummary
    {
        decimal OnHand { get; }
        decimal OnOrder { get; }
        decimal Committed { get; }
        decimal Available { get; }
    }
}
