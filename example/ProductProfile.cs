/*
 * Holds a licence's product code and compliance region as enum values.
 */
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    public class ProductProfile : IProductProfile
    {
        public ProductCode ProductCode { get; set; }
        public ComplianceRegion ComplianceRegion { get; set; }
    }
}
