namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// The sale documents that a sales report takes, by kind and state, and a row's state. Names
    /// that the reports use for one choice share its value.
    /// </summary>
    public enum SaleReportStatus
    {
        All,
        Invoice,
        Invoices = Invoice,
        InvoiceNonPaid,
        Open = InvoiceNonPaid,
        InvoicePaid,
        Closed = InvoicePaid,
        InvoicePaidOrQuote,
        PendingPayment,
        PartCompleted,
        OrderOnly,
        Orders = OrderOnly,
        QuoteOnly,
        Quotes = QuoteOnly,
        Order,
        Quote,
        OutstandingApplication,
        OverAppliedApplication
    }
}
