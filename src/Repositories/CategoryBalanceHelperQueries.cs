using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// The category balances' reads of the journal lines of events that carry a category, debits
    /// positive.
    /// </summary>
    internal partial class CategoryBalanceHelper
    {
        internal int RetainedEarningAccount => RetainedEarningAccountId;

        private class CategoryLine
        {
            public CategoryBalanceDetail Detail;
            public AccountType AccountType;
            public DateTime Date;
            public decimal Amount;
        }

        /// <summary>
        /// Journal lines with their transaction, account, business event and the event's category.
        /// </summary>
        internal static IJoinOperand CategoryJournalLines(QueryFactory factory)
        {
            return JobTransactionRepository.JournalLines(factory)
                .InnerJoin(factory.BusinessEvent).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId)
                .InnerJoin(factory.Category).On(BusinessEventFields.CategoryId == CategoryFields.RecordId);
        }

        /// <summary>
        /// The category lines dated before the to date under the period-13 choice, and on or after
        /// the v19 migration cut-off date when there is one: categories were not kept on the
        /// journals of earlier versions.
        /// </summary>
        private List<CategoryLine> ReadCategoryLines(DateTime toDate, Period13Options period13, DateTime? v19MigrationCutOffDate)
        {
            var query = Factory.Create()
                .From(CategoryJournalLines(Factory))
                .Where(new PredicateExpression(JournalTransactionFields.DateOccurred < toDate)
                    .AddWithAnd(v19MigrationCutOffDate == null ? null : JournalTransactionFields.DateOccurred >= v19MigrationCutOffDate.Value)
                    .AddWithAnd(JobTransactionRepository.GetPeriod13Filter(period13)))
                .Select(CategoryFields.RecordId, CategoryFields.Description, CategoryFields.Name, CategoryFields.Number, JournalLineFields.AccountRecordId,
                    AccountFields.AcctType, JournalTransactionFields.DateOccurred, JournalLineFields.IsCredit, JournalLineFields.Amount)
                .WithProjector(f => new CategoryLine
                {
                    Detail = new CategoryBalanceDetail { CategoryId = f.Get<int>(0), CategoryDescription = f.Get<string>(1), CategoryName = f.Get<string>(2), CategoryNumber = f.Get<string>(3), AccountId = f.Get<int>(4) },
                    AccountType = f.Get<AccountType>(5),
                    Date = f.Get<DateTime>(6),
                    Amount = f.Get<bool>(7) ? -f.Get<decimal>(8) : f.Get<decimal>(8)
                });
            return Adapter.FetchQuery(query).ToList();
        }

        /// <summary>
        /// Each category's balance of each account before the to date, the postings to the
        /// electronic clearing and trade creditors accounts left out: they only pass money on to
        /// the documents whose own lines carry the category. A profit and loss account's balance
        /// starts at the fiscal year that holds the to date; its earlier total is in the category's
        /// retained earnings balance.
        /// </summary>
        private void BuildWithBasicQuery(DateTime toDate, DateTime yearStart, Period13Options period13, DateTime? v19MigrationCutOffDate, int electronicClearingAccountId, int tradeCreditorsAccountId)
        {
            CategoryBalanceDict = new Dictionary<string, CategoryBalanceDetail>();
            foreach (var group in ReadCategoryLines(toDate, period13, v19MigrationCutOffDate)
                .Where(l => l.Detail.AccountId != electronicClearingAccountId && l.Detail.AccountId != tradeCreditorsAccountId)
                .GroupBy(l => l.Detail.Key))
            {
                var detail = Total(group);
                if (JobTransactionRepository.ProfitAndLossAccountTypes.Contains(group.First().AccountType))
                {
                    detail.AccumPreFYearPostingAmount = group.Where(l => l.Date < yearStart).Sum(l => l.Amount);
                    detail.Balance -= detail.AccumPreFYearPostingAmount.Value;
                }
                CategoryBalanceDict[detail.Key] = detail;
            }
            AddEarlierYearsToRetainedEarnings();
        }

        /// <summary>
        /// At the start of the current fiscal year: a profit and loss account's balance is closed,
        /// its last year's total is the posting to retained earnings and its earlier total is
        /// already in each category's retained earnings balance.
        /// </summary>
        private void BuildWithPosting(DateTime toDate, Period13Options period13, DateTime? v19MigrationCutOffDate)
        {
            var lastYearStart = toDate.AddYears(-1);
            CategoryBalanceDict = new Dictionary<string, CategoryBalanceDetail>();
            foreach (var group in ReadCategoryLines(toDate, period13, v19MigrationCutOffDate).GroupBy(l => l.Detail.Key))
            {
                var detail = Total(group);
                if (JobTransactionRepository.ProfitAndLossAccountTypes.Contains(group.First().AccountType))
                {
                    detail.PostingAmount = group.Where(l => l.Date >= lastYearStart).Sum(l => l.Amount);
                    detail.AccumPreFYearPostingAmount = detail.Balance - detail.PostingAmount;
                    detail.Balance = 0m;
                }
                CategoryBalanceDict[detail.Key] = detail;
            }
            AddEarlierYearsToRetainedEarnings();
        }

        private void AddEarlierYearsToRetainedEarnings()
        {
            foreach (var category in CategoryBalanceDict.Values.Where(d => d.AccumPreFYearPostingAmount.HasValue).GroupBy(d => d.CategoryId).ToList())
            {
                var retained = new CategoryBalanceDetail { CategoryId = category.Key, AccountId = RetainedEarningAccountId };
                retained = CategoryBalanceDict.TryGetValue(retained.Key, out var existing) ? existing : CategoryBalanceDict[retained.Key] = retained;
                retained.Balance += category.Sum(d => d.AccumPreFYearPostingAmount.Value);
            }
        }

        private static CategoryBalanceDetail Total(IEnumerable<CategoryLine> lines)
        {
            var detail = lines.First().Detail;
            detail.Balance = lines.Sum(l => l.Amount);
            return detail;
        }
    }
}
