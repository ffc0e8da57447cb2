namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The state of a purchase order, with the values of its Status column.
    /// </summary>
    public enum PurchaseOrderStatus
    {
        Open = VALNEVIK.Huxley.Enums.Purchases.PurchaseOrder.Status.Open
    }
}
