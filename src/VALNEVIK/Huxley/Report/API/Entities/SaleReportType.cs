namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// The layout of a sale document: items, services or hours, invoiced or credited.
    /// </summary>
    public enum SaleReportType
    {
        InvoiceItems,
        InvoiceServices,
        InvoiceHours,
        InvoicePostedHours,
        CreditItems,
        CreditServices
    }
}
