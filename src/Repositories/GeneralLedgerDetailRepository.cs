using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Billing;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.CollectionClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Mappings;
using VALNEVIK.Huxley.Services.Presentation.Helper;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.IDE;
using System.Data;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// Builds general ledger detail lines for one company file, folding year-end adjustments into
    /// retained earnings where the report range requires it.
    /// </summary>
    public  class GeneralLedgerDetailRepository
    {
        private readonly ICompanyFile _companyFile;
        private IAccountingProperties _accountingProperties;

        internal GeneralLedgerDetailRepository(ICompanyFile companyFile)
        {
            _companyFile = companyFile;
        }

        #region Properties

        private IAccountingProperties AccountingProperties
        {
            // The company file's accounting properties are read on first use and then cached for
            // the life of this repository.
            get { return _accountingProperties ?? (_accountingProperties = _companyFile.AccountingProperties); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Register rows are keyed by year and month only, so the day is ignored and both ends are
        /// inclusive; 15 Nov 2023 to 3 Feb 2024 selects Nov 2023 through Feb 2024.
        /// </summary>
        private IPredicateExpression GetPredicateAccountRegisterRange(DateTime from, DateTime to)
        {
            var wfDates = new PredicateExpression();

            wfDates.Add(AccountRegisterFields.Year > from.Year
                        | (AccountRegisterFields.Year == from.Year & AccountRegisterFields.Month >= from.Month));

            wfDates.AddWithAnd(AccountRegisterFields.Year < to.Year
                               | (AccountRegisterFields.Year == to.Year & AccountRegisterFields.Month <= to.Month));

            return wfDates;
        }

        /// <summary>
        /// Year-end adjustment system lines dated on the fiscal year start are handled apart from
        /// all other lines; every line gets a fresh Id counting up from zero, other lines first and
        /// system lines after.
        /// </summary>
        private void CalculateRetainedEarningAccountTransactions(DateTime fromDate, DateTime toDate, DateTime nextFiscalYear, IDataAccessAdapter adapter, QueryFactory q, List<RptGeneralLedgerDetail> detailLineResult, Dictionary<int, RptAccountCustom> accounts, int systemRetainedEarningAccountId)
        {
            var sequenceId = 0;
            var systemDetailLineResults = detailLineResult.Where(
                item =>
                    item.IsSystem && item.BusinessEventType == BusinessEventOfType.YearEndAdjustment &&
                    item.Date.Month == AccountingPropertiesExtensions.GetFiscalYearStart(AccountingProperties, fromDate).Month &&
                    item.Date.Day == AccountingPropertiesExtensions.GetFiscalYearStart(AccountingProperties, fromDate).Day).ToList();

            // Every AccountId must be a key in accounts, or the lookup throws.
            detailLineResult.Where(detail => !systemDetailLineResults.Select(x => x.Id).Contains(detail.Id)).ForEach(x =>
             {
                 x.Account = accounts[x.AccountId];
                 x.Id = sequenceId++;
             });

            var systemCurrentEarningAccountId = DefaultAccountSettingHelper.GetDefaultAccount(adapter, q,
                DefaultAccountSettingType.SystemAcctCurrentEarnings);

            // This grouping uses the original Ids, so it must run before the system lines are
            // renumbered below. An event qualifies only when one of its lines posts to the current
            // earnings account.
            var systemEventIds = systemDetailLineResults.GroupBy(x => x.Id).Where(x => x.Select(m => m.AccountId).Contains(systemCurrentEarningAccountId)).Select(x => x.Key).ToList();

            foreach (var detailLine in systemDetailLineResults)
            {
                if (systemEventIds.Contains(detailLine.Id) && detailLine.AccountId == systemRetainedEarningAccountId)
                {
                    // When the range ends before the next fiscal year, the retained earnings line
                    // is added into the account's amounts instead of being given an Account; a
                    // credit lowers the amount and a debit raises it.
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
                // Folded lines are renumbered too, so Ids stay unique across the whole result.
                detailLine.Id = sequenceId++;
            }
        }

        /// <summary>
        /// Once the range reaches the next fiscal year and no retained earnings line belongs to a
        /// business event, every retained earnings line is dropped from the result.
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

        /// <summary>
        /// Null or empty payee gives an empty string; otherwise only the first line of a multi-line
        /// payee is kept.
        /// </summary>
        private static string ExtractFirstLineOfPayeeField(string payee)
        {
            return string.IsNullOrEmpty(payee)
                       ? string.Empty
                       : StringUtility.GetLineFromMultiLineString(payee, 1);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Non-cash entries always show the memo. Cash entries without payee display show the memo,
        /// unless the memo is empty on an EFT payment, which shows the card name.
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
                    // An address takes priority, and the memo is used only when there is no
                    // address.
                    return !string.IsNullOrEmpty(address) ? address : memo;
                }
            }
        }
        #endregion

        #region Entity
        /// <summary>
        /// Parts of an account's opening balance, kept separately per account.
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
