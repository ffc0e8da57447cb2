// Stand-in declaration until the issue of its jobs brings the moved VALNEVIK/Brivodex/Report/Services/FilterProperties/RptSupplierPaymentHistoryFilterProperties.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class RptSupplierPaymentHistoryFilterProperties
    {
        public RptSupplierPaymentHistoryFilterProperties(RFSupplierPaymentHistoryFilterProperties properties)
        {
        }
    }
}
