// Stand-in declaration until the issue of its jobs brings Repositories/Sales/ReceivablesAgeingDetailRepository.cs into the build, and deletes this file:
// the services' other jobs call it, and each body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    internal static partial class ReceivablesAgeingDetailRepository
    {
        public static IEnumerable<IRptReceivablesReconciliationDetail> GetAgeingDetail(IAdapterContext context, DateTime asOfDate, bool useInvoiceTerms, bool reconciliationReport, bool include0Balances)
        {
            throw new NotImplementedException();
        }

        public static IEnumerable<IRptReceivableReconciliationSummary> GetReceivableReconciliationSummary(IAdapterContext context, DateTime asOfDate, bool useInvoiceTerms, bool show0Balances)
        {
            throw new NotImplementedException();
        }
    }
}
