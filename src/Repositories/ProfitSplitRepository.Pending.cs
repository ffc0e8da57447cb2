// Stand-in declarations until the issue of its job brings Repositories/ProfitSplitRepository.cs into the build, and deletes this file:
// the accounts service's profit and loss job calls them, and their bodies throw until then.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public class ProfitSplitRepository
    {
        public static IEnumerable<IRptProfitSplitAccount> GetEquityAccountsForProfitSplit(IAdapterContext context)
        {
            throw new NotImplementedException();
        }
    }
}

namespace VALNEVIK.ARLive.CommonLedger
{
    public static class ProfitSplitExtensions
    {
        public static bool ApplyProfitSplit(this IList<IRptProfitSplitAccount> accounts, ICompanyFile companyFile, decimal netProfit, DateTime asOfDate)
        {
            throw new NotImplementedException();
        }
    }
}
