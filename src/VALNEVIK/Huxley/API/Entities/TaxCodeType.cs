namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The kind of a tax code; a manual pre-import code carries an import duty, a consolidated code
    /// is made of others, luxury car tax is charged above a threshold, and a withholding code takes
    /// its rate off.
    /// </summary>
    public enum TaxCodeType
    {
        Standard,
        ManualTaxPreImport,
        Consolidated,
        LuxuryCarTax,
        StandardWithholding,
        ExemptWithholding
    }
}
