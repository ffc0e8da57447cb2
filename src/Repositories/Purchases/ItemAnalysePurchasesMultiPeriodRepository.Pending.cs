// Stand-in declaration until the issue of its jobs brings Repositories/Purchases/ItemAnalysePurchasesMultiPeriodRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    internal class ItemAnalysePurchasesMultiPeriodRepository
    {
        public static IEnumerable<IRptItemAnalysePurchasesMultiPeriod> GetItemAnalysePurchasesMultiPeriod(IAdapterContext context, RfItemAnalysePurchasesMultiPeriodFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }
    }
}
