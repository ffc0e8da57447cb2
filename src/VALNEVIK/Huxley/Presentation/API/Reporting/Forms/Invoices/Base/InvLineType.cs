namespace VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base
{
    /// <summary>
    /// The kind of an invoice form line; a charge is an item line.
    /// </summary>
    public enum InvLineType
    {
        Item,
        Charge = Item,
        Heading,
        SubTotal,
        Subtotal = SubTotal
    }
}
