namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// The group lines of an invoice, under the names of BusinessEventLineTypes' heading and subtotal.
    /// </summary>
    public enum BusinessEventLineType
    {
        GroupHeading = BusinessEventLineTypes.Heading,
        GroupSubtotal = BusinessEventLineTypes.TotalLabel
    }
}
