namespace VALNEVIK.Huxley.API.Core.Transactions
{
    /// <summary>
    /// The kinds of a card's last transaction that a reconciliation shows.
    /// </summary>
    public enum TransactionTypes
    {
        Sale,
        Payment
    }
}
