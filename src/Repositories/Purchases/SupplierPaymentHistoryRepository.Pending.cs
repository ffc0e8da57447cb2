// Stand-in declaration until the issue of its jobs brings Repositories/Purchases/SupplierPaymentHistoryRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    internal static class SupplierPaymentHistoryRepository
    {
        public static IEnumerable<IRptSupplierPaymentHistory> GetSupplierPaymentHistory(IAdapterContext context, DateTime fromDate, DateTime toDate, RptSupplierPaymentHistoryFilterProperties filterProperties)
        {
            throw new NotImplementedException();
        }
    }
}
