namespace VALNEVIK.Huxley.Enums.Purchases
{
    /// <summary>
    /// How a bill came about; a bill of received items shows no order number.
    /// </summary>
    public enum PurchaseOrigin
    {
        Rcvd = 1
    }
}
