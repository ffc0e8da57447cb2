namespace VALNEVIK.Huxley.API.Enums
{
    public enum BusinessEventOfType
    {
        CustomerInvoice,
        CustomerCreditNote,
        CustomerReceipt,
        CustomerGeneralReceipt,
        SupplierInvoice,
        SupplierDebitNote,
        SupplierPayment,
        SupplierGeneralPayment,
        AccrualJournal
    }
}
