namespace VALNEVIK.Huxley.Enums.Purchases
{
    public static class PurchaseOrder
    {
        /// <summary>
        /// The state of a purchase order; an order-only order has no balance of its own.
        /// </summary>
        public enum Status
        {
            Open,
            Orderonly
        }
    }
}
