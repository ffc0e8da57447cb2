namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The kind of a sale or purchase line: the card-account lines that a payment applies, and a
    /// service invoice's heading and subtotal lines; an item or service charge line has none.
    /// </summary>
    public enum BusinessEventLineTypes
    {
        CustomerInvoiceCardAccount,
        CustomerCreditNoteCardAccount,
        SupplierInvoiceCardAccount,
        SupplierDebitNoteCardAccount,
        Heading,
        TotalLabel
    }
}
