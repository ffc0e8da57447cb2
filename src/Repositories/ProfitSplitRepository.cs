/*
 * Builds the list of equity accounts used to split profit, each with its register balance and a
 * flag for whether it is one of the two default earnings accounts. One adapter serves three reads,
 * in this order: the two default account ids, then every register row's balance summed per
 * account, then the non-header equity accounts. The last read is projected using the values from
 * the first two and sorted by identifier.
 */
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public class ProfitSplitRepository
    {
        /// <summary>
        /// The equity accounts that are no header, each with its balance of every register month
        /// (credits positive) and flagged when it is the current or retained earnings default account.
        /// </summary>
        public static IEnumerable<IRptProfitSplitAccount> GetEquityAccountsForProfitSplit(IAdapterContext context)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // Both ids are read before the account query so the projector can flag rows by
                // comparing record ids; if both settings name the same account, that row gets both
                // flags.
                var currentEarningsId = DefaultAccountSettingHelper.GetDefaultAccount(adapter, factory, DefaultAccountSettingType.SystemAcctCurrentEarnings);
                var retainedEarningsId = DefaultAccountSettingHelper.GetDefaultAccount(adapter, factory, DefaultAccountSettingType.AccumulatedEarnings);
                // Each register row contributes Balance plus Balance13Period, and the rows are
                // summed per account, so rows (100, 5) and (-20, 0) for account 7 give 85.
                var balances = adapter.FetchQuery(factory.Create()
                        .Select(AccountRegisterFields.AccountId, AccountRegisterFields.Balance, AccountRegisterFields.Balance13Period)
                        .WithProjector(f => new { AccountId = f.Get<int>(0), Balance = f.Get<decimal>(1) + f.Get<decimal>(2) }))
                    .GroupBy(b => b.AccountId)
                    .ToDictionary(g => g.Key, g => g.Sum(b => b.Balance));
                // An equity account with no register rows gets a balance of 0, and the sort by
                // identifier runs in memory after the fetch.
                return adapter.FetchQuery(factory.Create()
                        .Where(new SD.LLBLGen.Pro.ORMSupportClasses.PredicateExpression(AccountFields.AcctType == AccountType.Equity).AddWithAnd(AccountFields.IsHeader == false))
                        .Select(AccountFields.RecordId, AccountFields.ParentAccountId, AccountFields.AccountIdentifier, AccountFields.AccountName)
                        .WithProjector(f => new RptProfitSplitAccount
                        {
                            AccountRecordId = f.Get<int>(0),
                            ParentAccountRecordId = f.Get<int?>(1),
                            Identifier = f.Get<string>(2),
                            AccountName = f.Get<string>(3),
                            IsCurrentEarnings = f.Get<int>(0) == currentEarningsId,
                            IsRetainedEarnings = f.Get<int>(0) == retainedEarningsId,
                            CurrentBalance = balances.TryGetValue(f.Get<int>(0), out var balance) ? balance : 0m
                        }))
                    .OrderBy(a => a.Identifier)
                    .ToList<IRptProfitSplitAccount>();
            }
        }
    }
}
