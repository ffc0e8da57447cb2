/*
 * Builds the general ledger detail report. It loads every account, seeds each account's opening
 * and closing balance from GetAccountBeginBalances, and fetches the range's journal lines with
 * payee text chosen by GetPayee. CalculateRetainedEarningAccountTransactions then attaches
 * accounts to lines and renumbers them, folding a system year-end adjustment on retained earnings
 * into that account's balances. RemoveLinesWithRetainedEarningAccountsWhenAcrossFiscalYear can
 * drop retained earnings lines for ranges that reach the next fiscal year. Lines left without an
 * account are dropped, the rest are added into their accounts' closing balance, and only then is
 * the filter's in-memory expression applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.Utilities;
using System.Data;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public  class GeneralLedgerDetailRepository
    {
        private readonly ICompanyFile _companyFile;
        /// <summary>
        /// Read from the company file on first use through AccountingProperties and kept for the
        /// repository's lifetime.
        /// </summary>
        private IAccountingProperties _accountingProperties;

        internal GeneralLedgerDetailRepository(ICompanyFile companyFile)
        {
            _companyFile = companyFile;
        }

        #region Properties

        private IAccountingProperties AccountingProperties
        {
            get { return _accountingProperties ?? (_accountingProperties = _companyFile.AccountingProperties); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Registers are stored per year and month, so the range compares both parts and includes
        /// both end months. From November 2022 to February 2023 it keeps 2022-11, 2022-12, 2023-01
        /// and 2023-02. The days of both dates are ignored.
        /// </summary>
        internal static IPredicateExpression GetPredicateAccountRegisterRange(DateTime from, DateTime to)
        {
            var wfDates = new PredicateExpression();

            wfDates.Add(AccountRegisterFields.Year > from.Year
                        | (AccountRegisterFields.Year == from.Year & AccountRegisterFields.Month >= from.Month));

            wfDates.AddWithAnd(AccountRegisterFields.Year < to.Year
                               | (AccountRegisterFields.Year == to.Year & AccountRegisterFields.Month <= to.Month));

            return wfDates;
        }

        /// <summary>
        /// Works in place on detailLineResult and on the account balances. On entry, every line's
        /// Id is its business event id, which is what groups the system lines into events here. On
        /// exit, Ids are a fresh sequence: ordinary lines first in list order, then system lines. A
        /// line given no Account here is dropped by the caller.
        /// </summary>
        private void CalculateRetainedEarningAccountTransactions(DateTime fromDate, DateTime toDate, DateTime nextFiscalYear, IDataAccessAdapter adapter, QueryFactory q, List<RptGeneralLedgerDetail> detailLineResult, Dictionary<int, RptAccountCustom> accounts, int systemRetainedEarningAccountId)
        {
            var sequenceId = 0;
            // System year-end adjustments dated on the month and day of the fiscal year start, in
            // any year.
            var systemDetailLineResults = detailLineResult.Where(
                item =>
                    item.IsSystem && item.BusinessEventType == BusinessEventOfType.YearEndAdjustment &&
                    item.Date.Month == AccountingPropertiesExtensions.GetFiscalYearStart(AccountingProperties, fromDate).Month &&
                    item.Date.Day == AccountingPropertiesExtensions.GetFiscalYearStart(AccountingProperties, fromDate).Day).ToList();

            // Every other line gets its account and the next sequence number. The system lines'
            // Ids are not touched by this pass, so the Contains test keeps comparing event ids.
            detailLineResult.Where(detail => !systemDetailLineResults.Select(x => x.Id).Contains(detail.Id)).ForEach(x =>
             {
                 x.Account = accounts[x.AccountId];
                 x.Id = sequenceId++;
             });

            var systemCurrentEarningAccountId = DefaultAccountSettingHelper.GetDefaultAccount(adapter, q,
                DefaultAccountSettingType.SystemAcctCurrentEarnings);

            // The business events among those lines that post to the current earnings account.
            var systemEventIds = systemDetailLineResults.GroupBy(x => x.Id).Where(x => x.Select(m => m.AccountId).Contains(systemCurrentEarningAccountId)).Select(x => x.Key).ToList();

            foreach (var detailLine in systemDetailLineResults)
            {
                // Only the retained earnings line of such an event is folded in. The event's other
                // lines, and system lines of other events, get their account and stay listed.
                if (systemEventIds.Contains(detailLine.Id) && detailLine.AccountId == systemRetainedEarningAccountId)
                {
                    // The line is added to the balances only when the range ends inside the fiscal
                    // year. In either case it gets no Account, so it is not listed. Example: a
                    // retained earnings opening of -5,000 plus a credit line of 1,200 gives -6,200
                    // for both Amount01 and Amount02.
                    if (toDate < nextFiscalYear)
                    {
                        var acct = accounts[detailLine.AccountId];
                        acct.Amount01 = acct.Amount01 +
                                        (detailLine.IsCredit
                                            ? -detailLine.Credit
                                            : detailLine.Debit);

                        acct = accounts[detailLine.AccountId];
                        acct.Amount02 = acct.Amount02 +
                                        (detailLine.IsCredit
                                            ? -detailLine.Credit
                                            : detailLine.Debit);
                    }
                }
                else
                {
                    detailLine.Account = accounts[detailLine.AccountId];
                }
                // System lines are numbered after all ordinary lines, though their place in the
                // list does not change.
                detailLine.Id = sequenceId++;
            }
        }

        /// <summary>
        /// For a range reaching the next fiscal year start, retained earnings lines are removed
        /// only if none of them carries a non-zero business event id; otherwise all of them are
        /// kept.
        /// </summary>
        private static void RemoveLinesWithRetainedEarningAccountsWhenAcrossFiscalYear(
            DateTime toDate, DateTime nextFiscalYear, int systemRetainedEarningAccountId, List<IRptGeneralLedgerDetail> result)
        {
            var isCloseYearTransactionIncluded = result.Any(x => x.AccountId == systemRetainedEarningAccountId && x.BusinessEventId != 0);
            if (toDate >= nextFiscalYear && !isCloseYearTransactionIncluded)
            {
                result.RemoveAll(l => l.AccountId == systemRetainedEarningAccountId);
            }
        }

        private static string ExtractFirstLineOfPayeeField(string payee)
        {
            return string.IsNullOrEmpty(payee)
                       ? string.Empty
                       : StringUtility.GetLineFromMultiLineString(payee, 1);
        }
        /// <summary>
        /// Each account's balance before fromDate, debits positive: its register months before the
        /// from date's month (a profit and loss account's from the fiscal year start only) under the
        /// period-13 choice, and its journal lines of that month before the from date; of the
        /// accounts that the filter keeps (every account for null).
        /// </summary>
        internal static IEnumerable<AccountBeginBalance> GetAccountBeginBalances(IDataAccessAdapter adapter, QueryFactory q, DateTime fiscalYearStart, DateTime fromDate, Period13Options p13Option, IPredicate accountFilter)
        {
            // The first day of fromDate's month. Registers cover whole months before it, and
            // journal lines fill the gap up to fromDate. Example: fromDate 15 March 2023 takes
            // registers through February 2023 and journals from 1 to 14 March.
            var fromMonth = new DateTime(fromDate.Year, fromDate.Month, 1);
            // A lower bound of DateTime.MinValue leaves the register range open at the start. The
            // period-13 choice decides which of the two register balance columns counts.
            var registers = adapter.FetchQuery(q.Create()
                .From(q.AccountRegister.InnerJoin(q.Account).On(AccountRegisterFields.AccountId == AccountFields.RecordId))
                .Where(new PredicateExpression(accountFilter).AddWithAnd(GetPredicateAccountRegisterRange(DateTime.MinValue, fromMonth.AddMonths(-1))))
                .Select(AccountRegisterFields.AccountId, AccountFields.AcctType, AccountRegisterFields.Year, AccountRegisterFields.Month,
                    AccountRegisterFields.Balance, AccountRegisterFields.Balance13Period)
                .WithProjector(f => new
                {
                    AccountId = f.Get<int>(0),
                    AccountType = f.Get<AccountType>(1),
                    Month = new DateTime(f.Get<int>(2), f.Get<int>(3), 1),
                    Amount = AccountHelper.GetPeriod13Balance(p13Option, f.Get<decimal>(4), f.Get<decimal>(5))
                }));
            // The journal lines of fromDate's month before fromDate, under the same account filter
            // and period-13 choice, as one amount per account.
            var journals = AccountHelper.GetTotalJournalAmount(adapter, q, new PredicateExpression(accountFilter)
                .AddWithAnd(JournalTransactionFields.DateOccurred >= fromMonth)
                .AddWithAnd(JournalTransactionFields.DateOccurred < fromDate.Date)
                .AddWithAnd(JobTransactionRepository.GetPeriod13Filter(p13Option)));
            // Profit and loss registers before the fiscal year start are dropped, so those
            // accounts restart each year, while balance sheet accounts sum their whole history.
            // With a fiscal start of 1 July 2022 and a fromDate of 15 March 2023, an income
            // account sums July 2022 to February 2023. An account can appear twice in the result,
            // once from registers and once from journals, and callers sum the entries per account.
            return registers
                .Where(r => !JobTransactionRepository.ProfitAndLossAccountTypes.Contains(r.AccountType) || r.Month >= fiscalYearStart)
                .GroupBy(r => r.AccountId)
                .Select(g => new AccountBeginBalance
                {
                    AccountId = g.Key,
                    AccountType = (int)g.First().AccountType,
                    // The registers carry each account's own sign: a credit account's credits are positive.
                    HistoricalBalance = CreditAccountTypes.Contains(g.First().AccountType) ? -g.Sum(r => r.Amount) : g.Sum(r => r.Amount)
                })
                .Concat(journals.Select(j => new AccountBeginBalance { AccountId = j.Key, AdditionalJournalAmount = j.Value }))
                .ToList();
        }

        /// <summary>
        /// Types whose registers are stored credit-positive. Their sums are negated to the
        /// debit-positive sign.
        /// </summary>
        private static readonly AccountType[] CreditAccountTypes = { AccountType.Liability, AccountType.Equity, AccountType.Income, AccountType.OtherIncome };

        #endregion

        #region Public Methods

        /// <summary>
        /// The journal lines of the range under the period-13 choice and the account filter, each
        /// with its account's opening (Amount01) and closing (Amount02) balances; a year-end
        /// adjustment into retained earnings on the fiscal year start is folded into that
        /// account's balances when the range ends within the fiscal year.
        /// </summary>
        public IEnumerable<IRptGeneralLedgerDetail> GetGeneralLedgerDetail(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options p13Option, RptGeneralLedgerDetailFilterProperties filter)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var q = new QueryFactory();
                // The fiscal year start that the accounting properties give for fromDate.
                // nextFiscalYear, one year later, tells whether toDate crosses the year end.
                var fiscalYearStart = AccountingProperties.GetFiscalYearStart(fromDate);
                var nextFiscalYear = fiscalYearStart.AddYears(1);
                var systemRetainedEarningAccountId = DefaultAccountSettingHelper.GetDefaultAccount(adapter, q, DefaultAccountSettingType.AccumulatedEarnings);

                // With a null filter, balances are computed for every account. They are grouped
                // into a lookup, so an account with no entries sums to zero below.
                var beginBalances = GetAccountBeginBalances(adapter, q, fiscalYearStart, fromDate, p13Option, null).ToLookup(b => b.AccountId);
                var accounts = adapter.FetchQuery(q.Create()
                        .Select(AccountFields.RecordId, AccountFields.AccountIdentifier, AccountFields.AccountName, AccountFields.AcctType)
                        .WithProjector(f => new RptAccountCustom { Id = f.Get<int>(0), Identifier = f.Get<string>(1), AccountName = f.Get<string>(2), AccountType = f.Get<AccountType>(3) }))
                    .ToDictionary(a => a.Id);
                // Amount01 and Amount02 both begin at the opening balance. Amount02 becomes the
                // closing balance once the range's lines are added at the end.
                foreach (var account in accounts.Values)
                {
                    account.Amount01 = account.Amount02 = beginBalances[account.Id].Sum(b => b.HistoricalBalance + b.ConversionBalance + b.AdditionalJournalAmount);
                }

                // Journal lines must have a business event (inner join) but may lack a card. The
                // exclusive upper bound of the day after toDate includes all of toDate. Id starts
                // as the business event id, which CalculateRetainedEarningAccountTransactions
                // needs before it renumbers. Debit and Credit split the unsigned amount by
                // IsCredit. The memo is the first line of GetPayee's choice, with disbursements
                // treated as cash payments.
                var query = q.Create()
                    .From(JobTransactionRepository.JournalLines(q)
                        .InnerJoin(q.BusinessEvent).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId)
                        .LeftJoin(q.Card).On(BusinessEventFields.CardId == CardFields.RecordId))
                    .Where(new PredicateExpression(JournalTransactionFields.DateOccurred >= fromDate.Date)
                        .AddWithAnd(JournalTransactionFields.DateOccurred < toDate.Date.AddDays(1))
                        .AddWithAnd(JobTransactionRepository.GetPeriod13Filter(p13Option))
                        .AddWithAnd(filter.GetPredicateExpression()))
                    .Select(JournalTransactionFields.BusinessEventId, JournalLineFields.AccountRecordId, BusinessEventFields.Type, BusinessEventFields.IsSystem,
                        JournalTransactionFields.DateOccurred, BusinessEventFields.Description, JournalTransactionFields.JournalType, JournalLineFields.IsCredit,
                        JournalLineFields.Amount, BusinessEventFields.DisplayPayee, BusinessEventFields.Address, BusinessEventFields.Memo,
                        CardFields.IsIndividual, CardFields.CompanyName, CardFields.Name, CardFields.Name2, JournalLineFields.RecordId)
                    .WithProjector(f => new
                    {
                        LineId = f.Get<int>(16),
                        Detail = new RptGeneralLedgerDetail
                        {
                            Id = f.Get<int>(0),
                            BusinessEventId = f.Get<int>(0),
                            AccountId = f.Get<int>(1),
                            BusinessEventType = f.Get<BusinessEventOfType>(2),
                            IsSystem = f.Get<bool>(3),
                            Date = f.Get<DateTime>(4),
                            IdNumber = f.Get<string>(5),
                            JournalType = f.Get<SourceJournalTypes>(6),
                            IsCredit = f.Get<bool>(7),
                            Debit = f.Get<bool>(7) ? 0m : f.Get<decimal>(8),
                            Credit = f.Get<bool>(7) ? f.Get<decimal>(8) : 0m,
                            Memo = ExtractFirstLineOfPayeeField(GetPayee(f.Get<SourceJournalTypes>(6) == SourceJournalTypes.Disbursements, f.Get<BusinessEventOfType>(2),
                                f.Get<bool>(9), f.Get<string>(10), f.Get<string>(11), CardHelper.GetCardName(f.Get<bool?>(12), f.Get<string>(13), f.Get<string>(14), f.Get<string>(15))))
                        }
                    });
                // Ordered by date, then journal line record id; the later steps keep this order.
                var detailLineResult = adapter.FetchQuery(query).OrderBy(l => l.Detail.Date).ThenBy(l => l.LineId).Select(l => l.Detail).ToList();

                // Must run before the removals: it assigns Account to every line it keeps, and the
                // null check below depends on that.
                CalculateRetainedEarningAccountTransactions(fromDate, toDate, nextFiscalYear, adapter, q, detailLineResult, accounts, systemRetainedEarningAccountId);
                var result = detailLineResult.Cast<IRptGeneralLedgerDetail>().ToList();
                RemoveLinesWithRetainedEarningAccountsWhenAcrossFiscalYear(toDate, nextFiscalYear, systemRetainedEarningAccountId, result);
                // A line that was folded into its account's balances keeps no account and is not shown.
                result.RemoveAll(l => ((RptGeneralLedgerDetail)l).Account == null);
                // Runs after every removal, so dropped lines do not move balances. It runs before
                // the filter's expression, so lines hidden by that expression still count in their
                // account's Amount02.
                result.Cast<RptGeneralLedgerDetail>().ForEach(l => l.Account.Amount02 += l.Debit - l.Credit);
                // The in-memory FilterExpression is applied last, on top of the database predicate
                // the query already used.
                return result.Where(filter.FilterExpression).ToList();
            }
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// Non-cash entries show the memo. A cash payment without displayPayee shows the memo,
        /// except that an EFT payment with an empty memo shows the card name. With displayPayee, a
        /// non-EFT cash payment shows the address, or the memo when the address is empty. Example:
        /// a non-EFT cash payment with displayPayee, an empty address and memo "Rent" returns
        /// "Rent".
        /// </summary>
        internal static string GetPayee(bool isCashPayment, BusinessEventOfType eventType, bool displayPayee,
            string address, string memo, string cardName)
        {
            if (!isCashPayment)
            {
                return memo;
            }
            else
            {
                if (!displayPayee)
                {
                    return !string.IsNullOrEmpty(memo) || eventType != BusinessEventOfType.EFTPayment
                        ? memo : cardName;
                }
                else
                {
                    // If the source transaction is from EFT Bill Payment, display the supplier; 
                    // otherwise, display the address.
                    if (eventType == BusinessEventOfType.EFTPayment)
                    {
                        return cardName;
                    }
                    return !string.IsNullOrEmpty(address) ? address : memo;
                }
            }
        }
        #endregion

        #region Entity
        /// <summary>
        /// One contribution to an account's opening balance. An account may have several, which the
        /// caller sums.
        /// </summary>
        internal class AccountBeginBalance
        {
            public int AccountId;
            public int AccountType;
            public decimal HistoricalBalance;
            public decimal ConversionBalance;
            public decimal AdditionalJournalAmount;
        }
        #endregion
    }
}
