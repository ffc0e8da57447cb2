// Stand-in declaration until the issue of its jobs brings Repositories/Purchases/ItemPurchasesRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    public class ItemPurchasesRepository
    {
        public IEnumerable<IRptItemPurchasesSummary> GetItemPurchasesSummary(IAdapterContext context, RfItemPurchasesFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IRptItemPurchasesDetail> GetItemPurchasesDetail(IAdapterContext context, RfItemPurchasesFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }
    }
}
