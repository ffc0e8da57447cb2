/*
 * Builds the category general ledger detail report for a date range. One query joins each
 * category-tagged journal line to its card and foreign currency, filters it by date, period-13
 * option and card filter, and projects it into a CategoryGeneralLedger row with its job and
 * currency. The rows are sorted by date and business event, collapsed with
 * CategoryGeneralLedgerComparer so that equal lines appear once, and turned into report rows whose
 * beginning balance comes from CategoryBalanceHelper. The same helper then supplies the retained
 * earnings account and the year-end postings, which are appended after the journal rows with ids
 * continuing the same counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// Holds no state: its one public method is static and opens and disposes its own adapter.
    /// </summary>
    internal class CategoriesGeneralLedgerDetailRepository
    {
        /// <summary>
        /// The identifier and memo given to every synthesized end-of-year adjustment row, which is
        /// built from a helper posting rather than from a fetched business event.
        /// </summary>
        private const string GeneralAccountingIdentifier = "GJ000000";
        private const string GeneralAccountingMemo = "End Of Year Adjustment";

        /// <summary>
        /// The journal lines of the range of the events that carry a category, kept by the card
        /// filter and the period-13 choice, each with its category's balance of its account before
        /// the range; from the first day of the current fiscal year, one end-of-year adjustment row
        /// per category follows, posting last year's profit and loss total to retained earnings.
        /// </summary>
        public static IEnumerable<IRptCategoriesGeneralLedgerDetail> GetCategoriesGeneralLedgerDetail(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> cardsFilter, DateTime? v19MigrationCutOffDate)
        {
            // Loaded through the context before the adapter is opened. A line with a job id looks
            // its job up here by that id.
            var jobs = JobListRepository.GetJobList(context).Cast<RptJob>().ToDictionary(j => j.Id);
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var q = new QueryFactory();
                // The currency given to lines with no foreign currency and to every adjustment
                // row.
                var localCurrency = CompanySettingHelper.GetLocalCurrency(adapter, q);
                // Built once for the whole report and relative to fromDate and the period-13
                // option. It is asked for each row's beginning balance, for the retained earnings
                // account and for the year-end postings.
                var helper = new CategoryBalanceHelper(adapter, q, fromDate, period13Option, true, v19MigrationCutOffDate,
                    DefaultAccountSettingHelper.GetDefaultAccount(adapter, q, DefaultAccountSettingType.ElectronicClearingAccount),
                    DefaultAccountSettingHelper.GetDefaultAccount(adapter, q, DefaultAccountSettingType.TradeCreditors));
                // Card and currency are left joins, so lines without a card or a foreign currency
                // survive with nulls. The upper bound is the day after toDate's date and is
                // exclusive, so all of toDate counts: a toDate of 31 March 14:00 admits lines up
                // to, but not including, 1 April 00:00. In the projector, credit lines are negated
                // so that Amount is debit-positive. A missing posted date or user becomes the
                // type's default, a missing job gives null, and a missing currency gives the local
                // currency. Field 11 is read twice, as an int and as a BusinessEventOfType.
                var query = q.Create()
                    .From(CategoryBalanceHelper.CategoryJournalLines(q)
                        .LeftJoin(q.Card).On(BusinessEventFields.CardId == CardFields.RecordId)
                        .LeftJoin(q.Currency).On(BusinessEventFields.ForeignCurrencyId == CurrencyFields.RecordId))
                    .Where(new PredicateExpression(JournalTransactionFields.DateOccurred >= fromDate.Date)
                        .AddWithAnd(JournalTransactionFields.DateOccurred < toDate.Date.AddDays(1))
                        .AddWithAnd(JobTransactionRepository.GetPeriod13Filter(period13Option))
                        .AddWithAnd(BusinessEventPredicates.GetCardIdPredicate(cardsFilter)))
                    .Select(JournalLineFields.RecordId, JournalLineFields.AccountRecordId, CategoryFields.RecordId, JournalTransactionFields.Is13Period,
                        JournalLineFields.IsCredit, AccountFields.AccountName, AccountFields.AcctType, AccountFields.AccountIdentifier, CategoryFields.Description,
                        CategoryFields.Name, CategoryFields.Number, BusinessEventFields.Type, BusinessEventFields.Description, JournalTransactionFields.JournalType,
                        JournalTransactionFields.DateOccurred, JournalTransactionFields.Memo, JournalLineFields.Memo, JournalLineFields.Amount, JournalTransactionFields.DatePosted,
                        BusinessEventFields.CardId, BusinessEventFields.RecordId, JournalTransactionFields.UserId, BusinessEventFields.Comment,
                        CardFields.IsIndividual, CardFields.CompanyName, CardFields.Name, CardFields.Name2, JournalLineFields.JobId, CurrencyFields.RecordId, CurrencyFields.Code, CurrencyFields.Description)
                    .WithProjector(f => new
                    {
                        Line = new CategoryGeneralLedger
                        {
                            Id = f.Get<int>(0).ToString(),
                            EventAccountId = f.Get<int>(1),
                            CategoryID = f.Get<int>(2),
                            Is13Period = f.Get<bool>(3),
                            isCredit = f.Get<bool>(4),
                            EventAccountName = f.Get<string>(5),
                            EventAccountType = f.Get<short>(6),
                            EventAccountIdentifier = f.Get<string>(7),
                            CategoryDescription = f.Get<string>(8),
                            CategoryName = f.Get<string>(9),
                            CategoryNumber = f.Get<string>(10),
                            EventType = f.Get<int>(11),
                            BusinessType = f.Get<BusinessEventOfType>(11),
                            Identifier = f.Get<string>(12),
                            JournalType = f.Get<int>(13),
                            Source = new RptSupplierLedger { JournalType = f.Get<int>(13) }.Source,
                            Date = f.Get<DateTime>(14),
                            Memo = f.Get<string>(15),
                            AllocationMemo = f.Get<string>(16),
                            Amount = f.Get<bool>(4) ? -f.Get<decimal>(17) : f.Get<decimal>(17),
                            SessionDate = f.Get<DateTime?>(18).GetValueOrDefault(),
                            CardId = f.Get<int?>(19),
                            BusinessEventID = f.Get<int>(20),
                            UserId = f.Get<int?>(21).GetValueOrDefault(),
                            Comments = f.Get<string>(22),
                            CardName = CardHelper.GetCardName(f.Get<bool?>(23), f.Get<string>(24), f.Get<string>(25), f.Get<string>(26))
                        },
                        Job = f.Get<int?>(27) == null ? null : jobs[f.Get<int>(27)],
                        Currency = f.Get<int?>(28) == null ? localCurrency : new RptCurrency { Id = f.Get<int>(28), Code = f.Get<string>(29), Description = f.Get<string>(30) }
                    });
                // Shared by both Select steps below. Journal rows are numbered from 0 in output
                // order, and adjustment rows continue from the next value. ToList forces the
                // numbering while each sequence is built.
                var id = 0;
                // The sort runs before grouping because GroupBy keeps groups in the order of their
                // first member, and g.First() then picks the earliest row. Duplicates therefore
                // collapse onto the first row in date and event order. The beginning balance is
                // asked of the helper by category and account, so every row of one pair carries
                // the same figure.
                var result = adapter.FetchQuery(query)
                    .OrderBy(r => r.Line.Date).ThenBy(r => r.Line.BusinessEventID)
                    .GroupBy(r => r.Line, new CategoryGeneralLedgerComparer()).Select(g => g.First())
                    .Select(r => new RptCategoriesGeneralLedgerDetail
                    {
                        Id = id++,
                        AccountId = r.Line.EventAccountId,
                        CategoryID = r.Line.CategoryID,
                        BeginningBalance = helper.GetCategoryBalance(r.Line.CategoryID, r.Line.EventAccountId.Value),
                        Is13Period = r.Line.Is13Period,
                        AccountName = r.Line.EventAccountName,
                        AccountIdentifier = r.Line.EventAccountIdentifier,
                        AccountType = r.Line.EventAccountType,
                        CategoryDescription = r.Line.CategoryDescription,
                        CategoryName = r.Line.CategoryName,
                        CategoryNumber = r.Line.CategoryNumber,
                        EventType = r.Line.EventType,
                        Identifier = r.Line.Identifier,
                        Source = r.Line.Source,
                        Date = r.Line.Date,
                        Memo = r.Line.Memo,
                        AllocationMemo = r.Line.AllocationMemo,
                        Amount = r.Line.Amount,
                        Job = r.Job,
                        CardName = r.Line.CardName,
                        Comments = r.Line.Comments,
                        CurrencyType = r.Currency,
                        SessionDate = r.Line.SessionDate,
                        JournalType = r.Line.JournalType,
                        CardId = r.Line.CardId,
                        BusinessEventID = r.Line.BusinessEventID,
                        UserId = r.Line.UserId
                    })
                    .ToList();
                // If the retained earnings account is not found, the fallback row leaves the
                // adjustment rows with a null identifier and name and a default account type.
                var retainedEarnings = adapter.FetchQuery(q.Create()
                    .Where(AccountFields.RecordId == helper.RetainedEarningAccount)
                    .Select(AccountFields.AccountIdentifier, AccountFields.AccountName, AccountFields.AcctType)
                    .WithProjector(f => new RptCategoriesGeneralLedgerDetail { AccountIdentifier = f.Get<string>(0), AccountName = f.Get<string>(1), AccountType = f.Get<short>(2) }))
                    .FirstOrDefault() ?? new RptCategoriesGeneralLedgerDetail();
                // These rows are appended after the sorted journal rows rather than merged into
                // them. Each is dated fromDate, in local currency, with the General journal
                // source, and its beginning balance is the category's balance on retained
                // earnings. BusinessEventID, CardId and Job are not set here.
                result.AddRange(helper.GetCategoryPostingDetail().Select(posting => new RptCategoriesGeneralLedgerDetail
                {
                    Id = id++,
                    AccountId = helper.RetainedEarningAccount,
                    AccountIdentifier = retainedEarnings.AccountIdentifier,
                    AccountName = retainedEarnings.AccountName,
                    AccountType = retainedEarnings.AccountType,
                    CategoryID = posting.CategoryId,
                    BeginningBalance = helper.GetCategoryBalance(posting.CategoryId, helper.RetainedEarningAccount),
                    CategoryDescription = posting.CategoryDescription,
                    CategoryName = posting.CategoryName,
                    CategoryNumber = posting.CategoryNumber,
                    Identifier = GeneralAccountingIdentifier,
                    Memo = GeneralAccountingMemo,
                    Source = new RptSupplierLedger { JournalType = (int)SourceJournalTypes.General }.Source,
                    Date = fromDate,
                    Amount = posting.PostingAmount,
                    CurrencyType = localCurrency
                }));
                return result;
            }
        }


        /// <summary>
        /// The intermediate shape of one projected journal line. It serves as the grouping key for
        /// removing duplicates before it becomes a report row.
        /// </summary>
        internal class CategoryGeneralLedger
        {
            /// <summary>
            /// The journal line's record id as text. The comparer hashes it, and the projector
            /// always fills it.
            /// </summary>
            public string Id { get; set; }
            public int? EventAccountId { get; set; }
            public int? EventLineAccountId { get; set; }
            public int CategoryID { get; set; }
            public bool Is13Period { get; set; }
            public bool isCredit { get; set; }
            public string EventAccountName { get; set; }
            public short EventAccountType { get; set; }
            public string EventAccountIdentifier { get; set; }
            public string EventLineAccountName { get; set; }
            public short EventLineAccountType { get; set; }
            public string EventLineAccountIdentifier { get; set; }
            public string CategoryDescription { get; set; }
            public string CategoryName { get; set; }
            public string CategoryNumber { get; set; }
            public int EventType { get; set; }
            public string Identifier { get; set; }
            public string Source { get; set; }
            public DateTime Date { get; set; }
            public string Memo { get; set; }
            public string AllocationMemo { get; set; }
            public BusinessEventOfType BusinessType { get; set; }
            /// <summary>
            /// Signed: debits are positive, and credits are negated by the projector.
            /// </summary>
            public decimal Amount { get; set; }
            public string CardName { get; set; }
            public string InvoicesOrPO { get; set; }
            public string Terms { get; set; }
            public string Comments { get; set; }
            public string Salesman { get; set; }
            /// <summary>
            /// DateTime.MinValue when the transaction has no posted date.
            /// </summary>
            public DateTime SessionDate { get; set; }
            public int? JournalType { get; set; }
            public int? CardId { get; set; }
            public int BusinessEventID { get; set; }
            /// <summary>
            /// 0 when the transaction has no user.
            /// </summary>
            public int UserId { get; set; }
        }

        /// <summary>
        /// Treats two lines as one when journal line id, account type, date, category, account and
        /// amount all match. Other fields, such as memo or card name, are ignored.
        /// </summary>
        internal class CategoryGeneralLedgerComparer : IEqualityComparer<CategoryGeneralLedger>
        {
            #region Implementation of IEqualityComparer<in CategoryGeneralLedger>

            public bool Equals(CategoryGeneralLedger x, CategoryGeneralLedger y)
            {
                // A null on either side compares unequal, even when both are null, because this
                // test comes before ReferenceEquals.
                if (x == null || y == null) return false;
                if (ReferenceEquals(x, y)) return true;
                return x.Id == y.Id
                       && x.EventAccountType == y.EventAccountType && x.Date == y.Date
                       && x.CategoryID == y.CategoryID && x.EventAccountId == y.EventAccountId
                       && x.Amount == y.Amount;
            }

            public int GetHashCode(CategoryGeneralLedger obj)
            {
                if (obj == null) return 0;

                // XOR of fields that Equals compares, so equal lines give equal partial hashes.
                var hash = obj.Id.GetHashCode()
                           ^ obj.EventAccountType.GetHashCode()
                           ^ obj.Date.GetHashCode()
                           ^ obj.CategoryID.GetHashCode();

                // Because ^ binds tighter than ??, this yields hash ^ the account id's hash when
                // the account id is set, and only the amount's hash when it is null. Both depend
                // only on fields Equals compares, so equal lines still hash alike.
                return hash ^ obj.EventAccountId?.GetHashCode() ??
                       0 ^ obj.Amount.GetHashCode();
            }

            #endregion
        }
    }
}
