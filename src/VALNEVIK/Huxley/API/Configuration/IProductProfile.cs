namespace VALNEVIK.Huxley.API.Configuration
{
    /// <summary>
    /// The product and region that a company file is licensed for.
    /// </summary>
    public interface IProductProfile
    {
        ProductCode ProductCode { get; }
        ComplianceRegion ComplianceRegion { get; }
    }
}
