namespace VALNEVIK.Huxley.Enums.Purchases
{
    /// <summary>
    /// The kinds of a supplier's last transaction that a reconciliation shows.
    /// </summary>
    public enum TransactionType
    {
        Purchase,
        Payment
    }
}
