/*
 * The kinds of business event that a ledger query can be limited to.
 */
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
        AccrualJournal,
        SettleSaleReturn,
        SettleSaleInvoice,
        SettlePurchaseReturn,
        SettlePurchaseInvoice,
        YearEndAdjustment,
        EFTPayment,
        /// <summary>
        /// These are second names, each equal to the member it is set to, so a switch cannot list
        /// both names as cases.
        /// </summary>
        ReceivePayment = CustomerReceipt,
        MakePayment = SupplierPayment,
        PurchaseBill = SupplierInvoice
    }
}
