namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The kind of a tax code; a manual pre-import code carries an import duty.
    /// </summary>
    public enum TaxCodeType
    {
        Standard,
        ManualTaxPreImport
    }
}
