// Stand-in declaration until the issue of its jobs brings Repositories/Sales/ItemAnalyseSalesMultiPeriodRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    class ItemAnalyseSalesMultiPeriodRepository
    {
        public static IEnumerable<IRptItemAnalyseSalesMultiPeriod> GetItemAnalyseSalesMultiPeriod(IAdapterContext context, RfItemAnalyseSalesMultiPeriodFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }
    }
}
