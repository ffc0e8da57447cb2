namespace VALNEVIK.Huxley.API.Enums
{
    /// <summary>
    /// How a tax component of a line counts: an addition adds its tax to the line, a deduction takes
    /// it off; freight components belong to the freight.
    /// </summary>
    public enum TaxTransactionComponentType
    {
        None = 0,
        Addition = 2,
        Deduction = 3,
        Freight = 4
    }
}
