namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The kind of a sale or purchase line: the card-account lines that a payment applies, a service
    /// invoice's heading and subtotal lines, a line of items received on an order, and the item lines
    /// that move stock (sold, bought, refunded, adjusted, built, or a changed order quantity); other
    /// lines have none.
    /// </summary>
    public enum BusinessEventLineTypes
    {
        CustomerInvoiceCardAccount,
        CustomerCreditNoteCardAccount,
        SupplierInvoiceCardAccount,
        SupplierDebitNoteCardAccount,
        Heading,
        TotalLabel,
        ReceiveItems,
        Sale,
        Purchase,
        PurchaseRefund,
        ItemInventoryAdjust,
        ItemBuild,
        PurchaseOrIWOLineQuantityChange,
        SaleOrOSLineQuantityChange
    }
}
