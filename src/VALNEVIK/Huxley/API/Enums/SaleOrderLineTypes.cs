namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The heading and subtotal lines of a sale order, with the values of BusinessEventLineTypes.
    /// </summary>
    public enum SaleOrderLineTypes
    {
        Heading = BusinessEventLineTypes.Heading,
        TotalLabel = BusinessEventLineTypes.TotalLabel
    }
}
