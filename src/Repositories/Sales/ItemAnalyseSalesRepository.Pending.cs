// Stand-in declaration until the issue of its jobs brings Repositories/Sales/ItemAnalyseSalesRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Sales;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    static class ItemAnalyseSalesRepository
    {
        public static IEnumerable<IRptItemAnalyseSales> GetItemAnalyseSales(IAdapterContext context, DateTime fromDate, DateTime toDate, RptItemAnalyseSalesFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }
    }
}
