namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The kind of a sale or purchase line: the card-account lines that a payment applies, a service
    /// invoice's heading and subtotal lines, and a line of items received on an order; an item or
    /// service charge line has none.
    /// </summary>
    public enum BusinessEventLineTypes
    {
        CustomerInvoiceCardAccount,
        CustomerCreditNoteCardAccount,
        SupplierInvoiceCardAccount,
        SupplierDebitNoteCardAccount,
        Heading,
        TotalLabel,
        ReceiveItems
    }
}
