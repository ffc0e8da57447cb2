/*
 * Produces the profit and loss accrual report rows. Range balances per account come from
 * ProfitAndLossAccountHelper, and every profit and loss account is fetched and given its balance.
 * A pass over the parent links then sets each row's level and rolls postable balances up into
 * their header rows. The rows are returned sorted by account identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public class ProfitAndLossAccrualRepository
    {
        /// <summary>
        /// One row per profit and loss account and header, in account order: an account's balance
        /// over the range under the period-13 choice, with its own sign; a header's the total of
        /// the rows under it.
        /// </summary>
        public static IEnumerable<IRptProfitAndLossAccrual> GetProfitAndLossAccrual(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options option)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var helper = new ProfitAndLossAccountHelper(adapter, factory);
                // Accounts with no balance in the range are absent here and get 0 below.
                var balances = helper.GetBalanceWithinDateRange(fromDate, toDate, option).ToDictionary(b => b.AccountId, b => b.Balance);
                // IsPostable is the opposite of IsHeader, and the credit flag comes from the
                // helper by account type.
                var rows = adapter.FetchQuery(factory.Create()
                        .Where(AccountFields.AcctType.In(JobTransactionRepository.ProfitAndLossAccountTypes))
                        .Select(AccountFields.RecordId, AccountFields.AccountIdentifier, AccountFields.AccountName, AccountFields.AcctType, AccountFields.IsHeader, AccountFields.ParentAccountId)
                        .WithProjector(f => new RptProfitAndLossAccrual
                        {
                            Id = f.Get<int>(0),
                            Identifier = f.Get<string>(1),
                            AccountName = f.Get<string>(2),
                            AccountType = f.Get<AccountType>(3),
                            IsHeader = f.Get<bool>(4),
                            IsPostable = !f.Get<bool>(4),
                            ParentId = f.Get<int?>(5),
                            IsCredit = helper.IsCredit(f.Get<AccountType>(3)),
                            IsProfitAndLossAccount = true,
                            IsVisible = true,
                            Balance = balances.TryGetValue(f.Get<int>(0), out var balance) ? balance : 0m
                        }))
                    .OrderBy(r => r.Identifier)
                    .ToList();
                // The lookup for the parent walk. A parent outside the profit and loss types is
                // not in it and ends the walk.
                var byId = rows.ToDictionary(r => r.Id);
                foreach (var row in rows)
                {
                    // Each ancestor found adds one to Level, and a postable row adds its balance
                    // to every ancestor, so a header totals all postable rows beneath it at any
                    // depth. Headers pass nothing upward, since their children already reach every
                    // ancestor. Example: account 4-1100 under header 4-1000 under header 4-0000
                    // raises Level three times, and its balance goes into both headers.
                    for (var parent = row.ParentId; parent != null && byId.ContainsKey(parent.Value); parent = byId[parent.Value].ParentId)
                    {
                        row.Level++;
                        if (!row.IsHeader)
                        {
                            byId[parent.Value].Balance += row.Balance;
                        }
                    }
                    row.Level++;
                }
                return rows.ToList<IRptProfitAndLossAccrual>();
            }
        }
    }
}
