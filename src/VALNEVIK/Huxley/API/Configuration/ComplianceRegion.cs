/*
 * The compliance regions that a product profile or registered type can name.
 */
namespace VALNEVIK.Huxley.API.Configuration
{
    public enum ComplianceRegion
    {
        Unknown,
        None
    }
}
