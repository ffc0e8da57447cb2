// Stand-in declaration until the issue of its job brings Repositories/ProfitAndLossAccrualRepository.cs into the build, and deletes this file:
// the accounts service's profit and loss job calls it, and its body throws until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public class ProfitAndLossAccrualRepository
    {
        public static IEnumerable<IRptProfitAndLossAccrual> GetProfitAndLossAccrual(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options option)
        {
            throw new NotImplementedException();
        }
    }
}
