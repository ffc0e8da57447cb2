// Stand-in declaration until the issue of its job writes this missing class, and deletes this file:
// the sales service constructs it, and nothing reads it until then.
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class RptItemSaleSummaryFilterProperties
    {
        public RptItemSaleSummaryFilterProperties(RfItemSaleSummaryFilterProperties properties)
        {
        }
    }
}
