/*
 * Builds category balances, keyed by category and account, for a report date, and can optionally
 * summarise posting amounts per category. The constructor does all the work: it derives the
 * current fiscal year start through AccountHelper and reads the accumulated-earnings default
 * account. It then fills CategoryBalanceDict through one of two builders. GetCategoryBalance and
 * GetCategoryPostingDetail only read that dictionary afterwards.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal partial class CategoryBalanceHelper
    {
        /// <summary>
        /// One entry per category and account pair; Key is the dictionary key used by the builders.
        /// </summary>
        internal class CategoryBalanceDetail
        {
            public string Id { get; set; }
            public int CategoryId { get; set; }
            public string CategoryDescription { get; set; }
            public string CategoryName { get; set; }
            public string CategoryNumber { get; set; }
            public int AccountId { get; set; }
            public int? BusinessEventID { get; set; }
            public string Key
            {
                get
                {
                    // GetCategoryBalance formats its lookup key the same way, so the two formats
                    // must stay identical or every lookup returns zero.
                    return string.Format("{0}_{1}", CategoryId, AccountId);
                }
            }
            
            public decimal Balance { get; set; }
            /// <summary>
            /// Nullable so the posting build can leave it unset. GetCategoryPostingDetail only
            /// counts entries whose PostingAmount has a value.
            /// </summary>
            public decimal? AccumPreFYearPostingAmount { get; set; }
            public decimal? PostingAmount { get; set; }
        }


        internal class CategoryPostingBalance
        {
            public int CategoryId { get; set; }
            public string CategoryDescription { get; set; }
            public string CategoryName { get; set; }
            public string CategoryNumber { get; set; }
            public decimal PostingAmount { get; set; }
        }

        private IDataAccessAdapter Adapter { get; set; }
        private QueryFactory Factory { get; set; }
        private Boolean IncludePostingInfo { get; set; }
        private Dictionary<string, CategoryBalanceDetail> CategoryBalanceDict { get; set; }
        private int RetainedEarningAccountId { get; set; }
        private DateTime FirstDayOfCurrentFYear { get; set; }

        public CategoryBalanceHelper(IDataAccessAdapter adapter, QueryFactory factory, DateTime toDate, Period13Options period13, bool includePosting, DateTime? v19MigrationCutOffDate, int electronicClearingAccountId, int tradeCreditorsAccountId)
        {
            Adapter = adapter;
            Factory = factory;
            InitializeCategoryBalanceDict(toDate, period13, includePosting, v19MigrationCutOffDate,  electronicClearingAccountId,  tradeCreditorsAccountId);
        }

        public decimal GetCategoryBalance(int categoryId, int accountId)
        {
            CategoryBalanceDetail cat = null;
            // An unknown category and account pair is treated as a zero balance rather than an
            // error.
            if (CategoryBalanceDict.TryGetValue(string.Format("{0}_{1}", categoryId, accountId), out cat))
            {
                return cat.Balance;
            }
            return 0.0M;
        }

        public List<CategoryPostingBalance> GetCategoryPostingDetail()
        {

            List<CategoryPostingBalance> result = new List<CategoryPostingBalance>();
            // Returns an empty list unless the dictionary was built with posting information.
            if (IncludePostingInfo)
            {
                // Entries without a PostingAmount are dropped. Each remaining category then
                // collects all its account entries into one group.
                var postingsByCategory = CategoryBalanceDict.Values.Where(x => x.PostingAmount.HasValue).GroupBy(e => new { e.CategoryId });

                // Name, number and description come from the group's first entry, and the posting
                // amounts of all its accounts are summed into one figure.
                result.AddRange(postingsByCategory.Select(cat => new CategoryPostingBalance()
                {
                    CategoryId = cat.Key.CategoryId,
                    CategoryDescription = cat.First().CategoryDescription,
                    CategoryName = cat.First().CategoryName,
                    CategoryNumber = cat.First().CategoryNumber,
                    PostingAmount = cat.Sum(x => x.PostingAmount.GetValueOrDefault(0.0M))
                }));
            }
            return result;
        }

        private void InitializeCategoryBalanceDict(DateTime toDate, Period13Options period13, bool includePosting, DateTime? v19MigrationCutOffDate, int electronicClearingAccountId, int tradeCreditorsAccountId)
        {
            var acHelper = new AccountHelper(Adapter, Factory);
            // Same calculation as AccountHelper.FirstDayOfCurrentFiscalYear: for example,
            // CurrentFiscalYear 2025 with LastFiscalMonth 6 gives 1 July 2024.
            FirstDayOfCurrentFYear = new DateTime(acHelper.CurrentFiscalYear, acHelper.LastFiscalMonth, 1).AddMonths(-11);
            RetainedEarningAccountId = DefaultAccountSettingHelper.GetDefaultAccount(Adapter, Factory, DefaultAccountSettingType.AccumulatedEarnings);
            IncludePostingInfo = false;

            if (includePosting)
            {
                // Posting detail applies only when the report date is exactly the first day of the
                // current fiscal year. DateTime equality also compares the time of day, so a
                // non-midnight toDate turns it off.
                IncludePostingInfo = (FirstDayOfCurrentFYear == toDate);
            }

            if (IncludePostingInfo)
            {
                BuildWithPosting(toDate, period13, v19MigrationCutOffDate);
            }
            else
            {
                // The basic build gets the fiscal year start for toDate itself, which may differ
                // from the current fiscal year. It is also the only path given the electronic
                // clearing and trade creditors account ids.
                BuildWithBasicQuery(toDate, acHelper.FirstDayOfFiscalYear(toDate), period13, v19MigrationCutOffDate, electronicClearingAccountId,  tradeCreditorsAccountId);
            }
        }
    }
}
