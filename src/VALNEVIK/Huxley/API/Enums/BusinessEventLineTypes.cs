namespace VALNEVIK.Huxley.API.Enums
{
    public enum BusinessEventLineTypes
    {
        CustomerInvoiceCardAccount,
        CustomerCreditNoteCardAccount,
        SupplierInvoiceCardAccount,
        SupplierDebitNoteCardAccount
    }
}
