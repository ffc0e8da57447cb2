namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The heading and subtotal lines of a sale quote, with the values of BusinessEventLineTypes.
    /// </summary>
    public enum SaleQuoteLineTypes
    {
        Heading = BusinessEventLineTypes.Heading,
        TotalLabel = BusinessEventLineTypes.TotalLabel
    }
}
