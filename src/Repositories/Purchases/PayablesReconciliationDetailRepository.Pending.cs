// Stand-in declaration until the issue of its jobs brings Repositories/Purchases/PayablesReconciliationDetailRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    internal static class PayablesReconciliationDetailRepository
    {
        public static IEnumerable<IRptPayablesReconciliationDetail> GetReconciliationDetail(IAdapterContext context, DateTime asOfDate, bool useBillTerms, bool reconciliationReport, bool include0Balances)
        {
            throw new NotImplementedException();
        }
    }
}
