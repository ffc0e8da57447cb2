using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class AccountBalanceHelper
    {
        /// <summary>
        /// Each account's balance at the end of the as-of date, debits positive, of the accounts that
        /// the predicate keeps (every account for null): the general ledger's opening balances of the
        /// next day, a profit and loss account's from the start of the as-of date's fiscal year.
        /// </summary>
        private static Dictionary<int, decimal> GetAccountBalanceAsOf(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate,
            Period13Options options, IPredicate predicateAccount)
        {
            var fiscalYearStart = new AccountHelper(adapter, factory).FirstDayOfFiscalYear(asOfDate);
            return GeneralLedgerDetailRepository.GetAccountBeginBalances(adapter, factory, fiscalYearStart, asOfDate.Date.AddDays(1), options, predicateAccount)
                .GroupBy(b => b.AccountId)
                .ToDictionary(g => g.Key, g => g.Sum(b => b.HistoricalBalance + b.ConversionBalance + b.AdditionalJournalAmount));
        }
    }
}
