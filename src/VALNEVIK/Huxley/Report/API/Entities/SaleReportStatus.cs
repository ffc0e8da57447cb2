namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// The sale documents that a sales report takes, by kind and state.
    /// </summary>
    public enum SaleReportStatus
    {
    }
}
