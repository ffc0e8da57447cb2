using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.ARLive.CommonLedger
{
    public static class ProfitSplitExtensions
    {
        /// <summary>
        /// Adds the net profit to the equity account that takes it: the current earnings account,
        /// or the retained earnings account when the date lies before the company's current fiscal
        /// year, which has been closed into retained earnings. False when the list has no such account.
        /// </summary>
        public static bool ApplyProfitSplit(this IList<IRptProfitSplitAccount> accounts, ICompanyFile companyFile, decimal netProfit, DateTime asOfDate)
        {
            var closedYear = asOfDate < companyFile.AccountingProperties.StartOfFinancialYear;
            var account = accounts.FirstOrDefault(a => closedYear ? a.IsRetainedEarnings : a.IsCurrentEarnings);
            if (account == null)
            {
                return false;
            }
            account.CurrentBalance += netProfit;
            return true;
        }
    }
}
