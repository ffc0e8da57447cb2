namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// The kind of sale document a sale report row comes from.
    /// </summary>
    public enum SaleEventType
    {
        Invoice,
        Order,
        Quote
    }
}
