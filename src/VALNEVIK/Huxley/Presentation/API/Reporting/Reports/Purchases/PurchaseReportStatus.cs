namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    /// <summary>
    /// The purchase documents that an item purchases report takes, and a purchase row's state.
    /// </summary>
    public enum PurchaseReportStatus
    {
        AllPurchases,
        Invoiced,
        Received,
        Shipped,
        Recommitted,
        Ordered,
        Quoted,
        Unpaid,
        Paid,
        Partial,
        New
    }
}
