namespace VALNEVIK.Huxley.Report.API.FilterProperties.Form
{
    /// <summary>
    /// The documents a form prints; each choice has two names.
    /// </summary>
    public enum InvoiceFormType
    {
        TaxInvoice,
        Sales = TaxInvoice,
        SaleOrder,
        Order = SaleOrder,
        SaleQuote,
        Quote = SaleQuote
    }
}
