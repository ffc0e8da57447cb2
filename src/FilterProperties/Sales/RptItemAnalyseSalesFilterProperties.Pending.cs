// Stand-in declaration until the issue of its jobs brings FilterProperties/Sales/RptItemAnalyseSalesFilterProperties.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties.Sales
{
    public class RptItemAnalyseSalesFilterProperties
    {
        public RptItemAnalyseSalesFilterProperties(RfItemAnalyseSalesFilterProperties properties)
        {
        }
    }
}
