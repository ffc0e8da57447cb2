namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The document that an items register line comes from.
    /// </summary>
    public enum InventorySourceType
    {
        SaleInvoice,
        PurchaseInvoice,
        PurchaseRefund,
        InventoryAdjustment,
        Build
    }
}
