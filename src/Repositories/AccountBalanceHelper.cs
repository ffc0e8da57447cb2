/*
 * Supplies account balances as of a date through two public entry points that both delegate to
 * GetAccountBalanceAsOf. One passes the caller's Period 13 option with no account predicate. The
 * other passes Period13Options.Normal with a predicate on a single account's RecordId. A private
 * helper builds a year-and-month range predicate over account register rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using Utilities = VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class AccountBalanceHelper
    {
        /// <summary>
        /// Per-account row holding the account id and type next to three separate decimal amounts.
        /// </summary>
        class AccountBeginBalance
        {
            public int AccountId;
            public int AccountType;
            public decimal HistoricalBalance;
            public decimal ConversionBalance;
            public decimal AdditionalJournalAmount;
        }

        /// <summary>
        /// Year and month are separate fields, so each bound compares the year first and then the
        /// month within the same year. Both bounds are inclusive, and the day part of each DateTime
        /// is ignored. Example: from March of year Y to February of year Y+1 matches rows where
        /// Year &gt; Y or (Year = Y and Month &gt;= 3), and Year &lt; Y+1 or (Year = Y+1 and Month
        /// &lt;= 2).
        /// </summary>
        private static IPredicateExpression GetPredicateAccountRegisterRange(DateTime from, DateTime to)
        {
            var predicateRange = new PredicateExpression();
            predicateRange.Add(AccountRegisterFields.Year > from.Year |
                              (AccountRegisterFields.Year == from.Year & AccountRegisterFields.Month >= from.Month));

            // AddWithAnd joins the upper bound to the lower one, so a row must satisfy both.
            predicateRange.AddWithAnd(AccountRegisterFields.Year < to.Year |
                                     (AccountRegisterFields.Year == to.Year & AccountRegisterFields.Month <= to.Month));
            return predicateRange;
        }

        /// <summary>
        /// Get General Ledgers Account Balance As Of specified date
        /// </summary>
        public static Dictionary<int, decimal> GetGeneralLedgerAccountBalanceAsOf(
            IDataAccessAdapter adapter,
            QueryFactory factory,
            DateTime asOfDate,
            Period13Options options)
        {
            // Passes null where the by-id variant passes its account predicate.
            return GetAccountBalanceAsOf(adapter, factory, asOfDate, options, null);
        }

        /// <summary>
        /// Get the Account Balance of one account As Of specified date
        /// </summary>
        public static Dictionary<int, decimal> GetAccountBalanceAsOfByAccountId(
            IDataAccessAdapter adapter,
            QueryFactory factory,
            DateTime asOfDate,
            int accountId)
        {
            // Predicate for filtering
            var predicateAccount = new PredicateExpression();
            predicateAccount.Add(AccountFields.RecordId == accountId);

            // The Period 13 option is fixed to Normal here, so callers of this variant cannot
            // choose it.
            return GetAccountBalanceAsOf(adapter, factory, asOfDate, Period13Options.Normal, predicateAccount);
        }
    }
}
