// Stand-in declaration until the issue of its jobs brings Repositories/CustomerSaleDetailRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    static partial class CustomerSaleDetailRepository
    {
        public static IEnumerable<IRptCustomerSaleDetail> GetCustomerSaleDetail(IAdapterContext context, DateTime fromDate, DateTime toDate, SaleReportStatus status, List<int> salePersonList, List<int> customerList)
        {
            throw new NotImplementedException();
        }
    }
}
