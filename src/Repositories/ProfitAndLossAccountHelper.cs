/*
 * Computes profit and loss account balances for a date range. Money, custom money, credit card and
 * header accounts are filtered out, and register balances for the range come from the
 * AccountHelper base. Each balance is first taken per the 13th-period option. It is then reduced
 * by the inversion-adjusted journal total for the days of the range's first and last months that
 * fall outside the range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class ProfitAndLossAccountHelper : AccountHelper
    {
        public ProfitAndLossAccountHelper(IDataAccessAdapter adapter, QueryFactory factory) : base(adapter, factory)
        {
        }

        public IEnumerable<AccountBalance> GetBalanceWithinDateRange(DateTime fromDate, DateTime toDate, Period13Options option, IPredicate filterExpression = null)
        {
            var filter = new PredicateExpression(filterExpression);

            filter.AddWithAnd(new PredicateExpression
            {
                AccountFields.AcctType != ARLAccountType.MoneyAccount,
                AccountFields.AcctType != ARLAccountType.MoneyAccountCustom,
                AccountFields.AcctType != ARLAccountType.CreditCardAccount,
                AccountFields.IsHeader == false
            });

            IEnumerable<AccountRegisterBalance> registerBalances;

            // The plain overload is used when the range ends before PreConversionDate, starts on
            // or after ConversionDate, or PreConversionDate falls in the last fiscal month.
            // Otherwise PreConversionDate is passed along as well.
            if (toDate < PreConversionDate || fromDate >= ConversionDate || PreConversionDate.Month == LastFiscalMonth)
            {
                registerBalances = GetRegisterBalanceWithinDateRange(filter, fromDate, toDate);
            }
            else
            {
                registerBalances = GetRegisterBalanceWithinDateRange(filter, fromDate, toDate, PreConversionDate);
            }

            var excludeAmounts = GetExcludeTotalJournalAmount(filter, fromDate, toDate, option);

            // Nothing is subtracted for an account absent from excludeAmounts. Nothing is
            // subtracted either when excludeAmounts is null, because the range starts and ends on
            // month boundaries.
            return registerBalances.Select(a => new AccountBalance
            {
                AccountId = a.AccountId,
                Type = a.Type,
                Balance = GetPeriod13Balance(option, a.Balance, a.Balance13Period) - 
                    (excludeAmounts != null && excludeAmounts.ContainsKey(a.AccountId) ? ApplyInversionRule(a.Type, excludeAmounts[a.AccountId]) : decimal.Zero)
            });
        }

        /// <summary>
        /// Returns null when fromDate is the first day and toDate the last day of their months.
        /// Otherwise it totals the journal amounts for days in those months outside the range. For
        /// 10 March to 20 May, that is 1 to 9 March or 21 to 31 May.
        /// </summary>
        private IDictionary<int, decimal> GetExcludeTotalJournalAmount(IPredicate filterExpression, DateTime fromDate, DateTime toDate, Period13Options option)
        {
            if (DateUtility.IsFirstDayInMonth(fromDate) && DateUtility.IsLastDayInMonth(toDate))
            {
                return null;
            }

            var filter = new PredicateExpression(filterExpression);

            // Standard keeps every journal transaction, OnlyLastPeriod keeps only 13th-period
            // ones, and any other option keeps only those that are not.
            if (option != Period13Options.Standard)
            {
                filter.AddWithAnd(JournalTransactionFields.Is13Period == (option == Period13Options.OnlyLastPeriod));
            }

            var datesExpression = new PredicateExpression();

            if (!DateUtility.IsFirstDayInMonth(fromDate))
            {
                var firstDayOfTheMonth = DateUtility.GetFirstDayOfThisMonth(fromDate);
                datesExpression.AddWithAnd(new PredicateExpression
                {
                    JournalTransactionFields.DateOccurred >= firstDayOfTheMonth.Date,
                    JournalTransactionFields.DateOccurred < fromDate.Date
                });
            }

            if (!DateUtility.IsLastDayInMonth(toDate))
            {
                var lastDayOfTheMonth = DateUtility.GetLastDayOfThisMonth(toDate);
                // Both bounds use whole dates and the upper one is exclusive at the day after
                // month end, so every time of day on the month's last day is included.
                datesExpression.AddWithOr(new PredicateExpression
                                              {
                                                  JournalTransactionFields.DateOccurred >= toDate.AddDays(1).Date,
                                                  JournalTransactionFields.DateOccurred < lastDayOfTheMonth.AddDays(1).Date
                                              });
            }

            filter.AddWithAnd(datesExpression);

            return GetTotalJournalAmount(filter);
        }

    }
}
