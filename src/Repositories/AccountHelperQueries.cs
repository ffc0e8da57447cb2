using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// The company file's reads of the account helper: its fiscal calendar, the accounts' monthly
    /// registers and their journal lines.
    /// </summary>
    internal partial class AccountHelper
    {
        /// <summary>
        /// A file that was not converted from an earlier one has its conversion date at the start
        /// of time, so every range lies after it.
        /// </summary>
        private void InitializeAccountProperties()
        {
            var properties = Adapter.FetchQueryEntity(Factory.AccountingProperty).Single();
            CurrentFiscalYear = properties.CurrentFiscalYear;
            LastFiscalMonth = properties.LastFiscalMonth;
            ConversionDate = properties.ConversionDate ?? DateTime.MinValue.AddMonths(1);
        }

        /// <summary>
        /// Each account's register totals, with the period-13 part apart, of the months from the
        /// from date's month to the to date's month, of the accounts that the filter keeps.
        /// </summary>
        protected IEnumerable<AccountRegisterBalance> GetRegisterBalanceWithinDateRange(IPredicate filter, DateTime from, DateTime to)
        {
            return GetRegisterBalanceWithinDateRange(filter, from, to, null);
        }

        /// <summary>
        /// As the other form, less the register month of the pre-conversion date, which holds the
        /// balances brought in from the earlier file rather than that month's movement.
        /// </summary>
        protected IEnumerable<AccountRegisterBalance> GetRegisterBalanceWithinDateRange(IPredicate filter, DateTime from, DateTime to, DateTime? preConversionDate)
        {
            var query = Factory.Create()
                .From(Factory.AccountRegister.InnerJoin(Factory.Account).On(AccountRegisterFields.AccountId == AccountFields.RecordId))
                .Where(new PredicateExpression(filter).AddWithAnd(GeneralLedgerDetailRepository.GetPredicateAccountRegisterRange(from, to)))
                .Select(AccountRegisterFields.AccountId, AccountFields.AcctType, AccountRegisterFields.Year, AccountRegisterFields.Month,
                    AccountRegisterFields.Balance, AccountRegisterFields.Balance13Period)
                .WithProjector(f => new { AccountId = f.Get<int>(0), Type = f.Get<AccountType>(1), Year = f.Get<int>(2), Month = f.Get<int>(3), Register = new AccountRegister(f.Get<int>(2), f.Get<int>(3), f.Get<decimal>(4), f.Get<decimal>(5)) });
            return Adapter.FetchQuery(query)
                .Where(r => preConversionDate == null || r.Year != preConversionDate.Value.Year || r.Month != preConversionDate.Value.Month)
                .GroupBy(r => r.AccountId)
                .Select(g => new AccountRegisterBalance
                {
                    AccountId = g.Key,
                    Type = g.First().Type,
                    Balance = g.Sum(r => r.Register.Balance),
                    Balance13Period = g.Sum(r => r.Register.Balance13Period)
                })
                .ToList();
        }

        /// <summary>
        /// Each account's total of the journal lines that the filter keeps, debits positive.
        /// </summary>
        protected IDictionary<int, decimal> GetTotalJournalAmount(IPredicate filter)
        {
            return GetTotalJournalAmount(Adapter, Factory, filter);
        }

        internal static IDictionary<int, decimal> GetTotalJournalAmount(IDataAccessAdapter adapter, QueryFactory factory, IPredicate filter)
        {
            var query = factory.Create()
                .From(JobTransactionRepository.JournalLines(factory))
                .Where(filter)
                .Select(JournalLineFields.AccountRecordId, JournalLineFields.IsCredit, JournalLineFields.Amount)
                .WithProjector(f => new { AccountId = f.Get<int>(0), Amount = f.Get<bool>(1) ? -f.Get<decimal>(2) : f.Get<decimal>(2) });
            return adapter.FetchQuery(query).GroupBy(j => j.AccountId).ToDictionary(g => g.Key, g => g.Sum(j => j.Amount));
        }

        /// <summary>
        /// A register's amount under the period-13 choice: both parts, the part outside period 13,
        /// or the period-13 part.
        /// </summary>
        internal static decimal GetPeriod13Balance(Period13Options option, decimal balance, decimal balance13Period)
        {
            return option == Period13Options.Standard
                ? balance + balance13Period
                : (option == Period13Options.OnlyEndYearTransaction ? balance : balance13Period);
        }
    }
}
