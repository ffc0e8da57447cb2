/*
 * Holds account and register balance records and a partial AccountHelper that converts dates to
 * fiscal years and flips signs by debit or credit nature. The helper keeps the data adapter and
 * query factory. Its constructor calls InitializeAccountProperties, which sets LastFiscalMonth,
 * CurrentFiscalYear and ConversionDate. The fiscal-date members below read those values, so they
 * are only meaningful after construction. ApplyInversionRule relies on IsCredit, which relies on
 * the fixed credit map.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class AccountBalance
    {
        public int AccountId { get; set; }
        public AccountType Type { get; set; }
        public decimal Balance { get; set; }
    }

    internal class AccountRegisterBalance
    {
        public int AccountId { get; set; }
        public AccountType Type { get; set; }
        public decimal Balance { get; set; }
        /// <summary>
        /// Kept beside Balance so a register can report both the regular figure and the 13th-period
        /// figure.
        /// </summary>
        public decimal Balance13Period { get; set; }
    }

    internal class Account
    {
        public int Id { get; set; }
        public AccountType Type { get; set; }
        public IList<AccountRegister> AccountRegisters { get; set; }
    }

    /// <summary>
    /// The setters are private, so an instance is fixed once built and only the constructor sets
    /// its values.
    /// </summary>
    internal class AccountRegister
    {
        public int Year { get; private set; }
        public int Month { get; private set; }
        public decimal Balance { get; private set; }
        public decimal Balance13Period { get; private set; }
        public AccountRegister(int year, int month, decimal balance, decimal balance13Period)
        {
            Year = year;
            Month = month;
            Balance = balance;
            Balance13Period = balance13Period;
        }

    }

    internal partial class AccountHelper
    {
        protected IDataAccessAdapter Adapter { get; private set; }
        protected QueryFactory Factory { get; private set; }
        public int LastFiscalMonth { get; private set; }
        public int CurrentFiscalYear { get; private set; }
        public DateTime ConversionDate { get; private set; }

        public DateTime PreConversionDate { get { return ConversionDate.AddMonths(-1); } }
        /// <summary>
        /// Example: with LastFiscalMonth 6 and CurrentFiscalYear 2025, this builds 1 June 2025 and
        /// steps back 11 months to 1 July 2024.
        /// </summary>
        public DateTime FirstDayOfCurrentFiscalYear { get { return new DateTime(CurrentFiscalYear, LastFiscalMonth, 1).AddMonths(-11); } }

        /// <summary>
        /// True marks credit-natured types whose amounts ApplyInversionRule negates. An AccountType
        /// missing from this map makes IsCredit throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<AccountType, bool> _isCreditAccounts = new Dictionary<AccountType, bool>()
        {
            {AccountType.Equity, true},
            {AccountType.Asset, false},
            {AccountType.Liability, true},
            {AccountType.Income, true},
            {AccountType.CostOfSaleExpense, false},
            {AccountType.StockMonitoring, false},
            {AccountType.Expense, false},
            {AccountType.Header, true},
            {AccountType.Memo, false},
            {AccountType.OtherIncome, true},
            {AccountType.OtherExpenses, false}
        };

        public AccountHelper(IDataAccessAdapter adapter, QueryFactory factory)
        {
            Adapter = adapter;
            Factory = factory;
            // Runs last, after Adapter and Factory are assigned, so the initializer can query
            // through them.
            InitializeAccountProperties();
        }

        public bool IsCredit(AccountType accountType)
        {
            return _isCreditAccounts[accountType];
        }

        public int GetFiscalYear(DateTime date)
        {
            // A month after the fiscal year end belongs to the next year. Example: with
            // LastFiscalMonth 6, August 2024 gives 2025 and March 2024 gives 2024.
            return date.Month > LastFiscalMonth ? date.Year + 1 : date.Year;
        }

        public DateTime FirstDayOfFiscalYear(DateTime date)
        {
            // Example: with LastFiscalMonth 6, 10 March 2024 has fiscal year 2024, so the result
            // is 1 July 2023.
            return new DateTime(GetFiscalYear(date), LastFiscalMonth, 1).AddMonths(-11);
        }


        protected decimal ApplyInversionRule(AccountType type, decimal? amount)
        {
            // A missing amount counts as zero rather than propagating null.
            if (!amount.HasValue) return 0.0M;
            // Example: a Liability amount of 100 returns -100, while an Asset amount of 100 stays
            // 100.
            return this.IsCredit(type) ? -amount.Value : amount.Value;
        }
    }

}
