// Stand-in declaration until the issue of its jobs brings Repositories/ItemSaleDetailRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class ItemSaleDetailRepository
    {
        public static IEnumerable<IRptItemSaleDetail> GetItemSaleDetail(IAdapterContext context, DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            throw new NotImplementedException();
        }
    }
}
