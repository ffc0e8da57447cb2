namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The kind of a card; stored as its integer value.
    /// </summary>
    public enum CardType
    {
        Customer = 1,
        Supplier = 2,
        Employee = 3
    }
}
