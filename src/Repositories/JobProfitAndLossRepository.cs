/*
 * Builds the job profit and loss report for a date range. GetJobProfitAndLoss finds the fiscal
 * year start, and a JobProfitAndLossSource then reads whole-month account history per account and
 * job. The source separately reads journal amounts for the days of the boundary months that lie
 * outside the range. GetJobRows uses those day amounts to turn whole-month totals into exact-date
 * figures, negating journal amounts for income-type accounts, and keeps only the asked jobs;
 * GetSummaries can then fold the rows into one per account. All reads use the adapter opened in
 * GetJobProfitAndLoss, so every result is materialized before it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using DateTime = System.DateTime;

namespace VALNEVIK.Huxley.Report.Services.Repositories {
    internal static partial class JobProfitAndLossRepository {

        #region Nested Classes

        /// <summary>
        /// Journal amounts for one account and job, keyed as account id, underscore, job id.
        /// PreFromDateAmount covers the days of the from month before the from date, and
        /// PostToDateAmount covers the days of the to month after the to date.
        /// </summary>
        internal class JobPnLJournalInfo {

            public string Key;
            public decimal PreFromDateAmount;
            public decimal PostToDateAmount;
        }

        /// <summary>
        /// Reads the jobs' monthly account history and the journal lines of the months that the
        /// range cuts. History balances carry the account's own sign; journal amounts are debits
        /// positive.
        /// </summary>
        internal class JobProfitAndLossSource {

            private readonly IDataAccessAdapter _adapter;
            private readonly QueryFactory _factory;
            private readonly DateTime _fromDate;
            private readonly DateTime _toDate;
            private readonly DateTime _yearStart;
            private readonly Period13Options _option;

            /// <summary>
            /// Both dates are cut to the day, so time of day plays no part in the month and cut-day
            /// comparisons; the year start is kept as given.
            /// </summary>
            public JobProfitAndLossSource(IDataAccessAdapter adapter, QueryFactory factory, DateTime fromDate, DateTime toDate, DateTime yearStart, Period13Options option) {
                _adapter = adapter;
                _factory = factory;
                _fromDate = fromDate.Date;
                _toDate = toDate.Date;
                _yearStart = yearStart;
                _option = option;
            }

            /// <summary>
            /// One row per account and job with history up to the month of the to date, in whole
            /// months: YearToDate from the year start, SelectedPeriod from the month of the from
            /// date, BeginBalance from the year start to the from date's month and OpenningBalance
            /// before both.
            /// </summary>
            public IEnumerable<IDictionary<string, object>> ReadProfitAndLoss(IPredicate filter) {
                // History rows carry only a year and month, so both bounds are first days of
                // months and are compared against each row's first-of-month date.
                var fromMonth = new DateTime(_fromDate.Year, _fromDate.Month, 1);
                var toMonth = new DateTime(_toDate.Year, _toDate.Month, 1);
                // The inner joins drop history whose account or job is missing. Amount takes
                // Balance or Balance13Period through AccountHelper according to the period-13
                // option.
                var query = _factory.Create()
                    .From(_factory.JobAccountHistory
                        .InnerJoin(_factory.Account).On(JobAccountHistoryFields.AccountId == AccountFields.RecordId)
                        .InnerJoin(_factory.Job).On(JobAccountHistoryFields.JobId == JobFields.RecordId))
                    .Where(filter)
                    .Select(JobAccountHistoryFields.AccountId, JobAccountHistoryFields.JobId, AccountFields.AcctType, AccountFields.AccountIdentifier,
                        AccountFields.AccountName, JobFields.Name, JobFields.Identifier, JobFields.Description, JobAccountHistoryFields.Year,
                        JobAccountHistoryFields.Month, JobAccountHistoryFields.Balance, JobAccountHistoryFields.Balance13Period)
                    .WithProjector(f => new {
                        Row = new Dictionary<string, object> {
                            ["His_AccountId"] = f.Get<int>(0),
                            ["His_JobId"] = f.Get<int>(1),
                            ["AcctType"] = f.Get<short>(2),
                            ["AccountIdentifier"] = f.Get<string>(3),
                            ["AccountName"] = f.Get<string>(4),
                            ["Name"] = f.Get<string>(5),
                            ["Identifier"] = f.Get<string>(6),
                            ["Description"] = f.Get<string>(7)
                        },
                        Month = new DateTime(f.Get<int>(8), f.Get<int>(9), 1),
                        Amount = AccountHelper.GetPeriod13Balance(_option, f.Get<decimal>(10), f.Get<decimal>(11))
                    });
                // The to-month limit is applied in memory after the fetch, so all history passing
                // the given filter is read. The rows are then grouped by an account id and job id
                // key.
                return _adapter.FetchQuery(query)
                    .Where(h => h.Month <= toMonth)
                    .GroupBy(h => h.Row["His_AccountId"] + "_" + h.Row["His_JobId"])
                    .Select(g => {
                        // The first row's dictionary is reused as the result and gains the four
                        // totals. Example with year start month 7, from month 9 and to month 11 of
                        // one year: YearToDate sums months 7 to 11, SelectedPeriod months 9 to 11,
                        // BeginBalance months 7 and 8, and OpenningBalance every month before 7.
                        var row = g.First().Row;
                        row["YearToDate"] = g.Where(h => h.Month >= _yearStart).Sum(h => h.Amount);
                        row["SelectedPeriod"] = g.Where(h => h.Month >= fromMonth).Sum(h => h.Amount);
                        row["BeginBalance"] = g.Where(h => h.Month >= _yearStart && h.Month < fromMonth).Sum(h => h.Amount);
                        // Both bounds are checked because the from month may fall before the year
                        // start. In that case BeginBalance is zero and this total takes only the
                        // months before the from month.
                        row["OpenningBalance"] = g.Where(h => h.Month < _yearStart && h.Month < fromMonth).Sum(h => h.Amount);
                        return (IDictionary<string, object>)row;
                    })
                    .ToList();
            }

            /// <summary>
            /// For each account and job of the rows, the journal amounts of the from date's month
            /// before the from date and of the to date's month after the to date.
            /// </summary>
            public IEnumerable<JobPnLJournalInfo> ReadPrePeriodAmount_JobProfitAndLoss(IEnumerable<IDictionary<string, object>> rows) {
                // The keys use the same account-underscore-job format as the history grouping and
                // the journal projection below, so all three must stay in step.
                var keys = new HashSet<string>(rows.Select(row => $"{(int) row["His_AccountId"]}_{(int) row["His_JobId"]}"));
                var firstDayOfFromMonth = new DateTime(_fromDate.Year, _fromDate.Month, 1);
                var firstDayAfterToMonth = new DateTime(_toDate.Year, _toDate.Month, 1).AddMonths(1);
                // Example: a from date on day 10 gives days 1 to 9 of its month, and a to date on
                // day 20 gives day 21 to the end of its month. A from date on the first of a
                // month, or a to date on the last day of its month, makes that half empty.
                var cutDays = new PredicateExpression(JournalTransactionFields.DateOccurred >= firstDayOfFromMonth & JournalTransactionFields.DateOccurred < _fromDate)
                    .AddWithOr(JournalTransactionFields.DateOccurred >= _toDate.AddDays(1) & JournalTransactionFields.DateOccurred < firstDayAfterToMonth);
                // Journal lines are filtered by job and period-13 option but not by account type.
                // Lines of account and job pairs that have no history row are dropped by the key
                // check below.
                var lines = _factory.Create()
                    .From(JobTransactionRepository.JournalLines(_factory))
                    .Where(new PredicateExpression(JournalLineFields.JobId != null)
                        .AddWithAnd(JobTransactionRepository.GetPeriod13Filter(_option))
                        .AddWithAnd(cutDays))
                    .Select(JournalLineFields.AccountRecordId, JournalLineFields.JobId, JournalTransactionFields.DateOccurred, JournalLineFields.IsCredit, JournalLineFields.Amount)
                    .WithProjector(f => new {
                        Key = $"{f.Get<int>(0)}_{f.Get<int>(1)}",
                        IsPreFromDate = f.Get<DateTime>(2) < _fromDate,
                        Amount = f.Get<bool>(3) ? -f.Get<decimal>(4) : f.Get<decimal>(4)
                    });
                // A line dated before the from date can only come from the first cut, so
                // IsPreFromDate splits the two sums. Credits were already made negative in the
                // projection.
                return _adapter.FetchQuery(lines)
                    .Where(l => keys.Contains(l.Key))
                    .GroupBy(l => l.Key)
                    .Select(g => new JobPnLJournalInfo {
                        Key = g.Key,
                        PreFromDateAmount = g.Where(l => l.IsPreFromDate).Sum(l => l.Amount),
                        PostToDateAmount = g.Where(l => !l.IsPreFromDate).Sum(l => l.Amount)
                    })
                    .ToList();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The profit and loss accounts of the asked jobs: one row per account totalled over the
        /// jobs when isConsolidated, else one per account and job. financialYearFilterType is a
        /// FinancialYearModifiers that names the fiscal year whose start begins the year to date.
        /// </summary>
        public static IEnumerable<IRptJobProfitAndLoss> GetJobProfitAndLoss(IAdapterContext context, DateTime fromDate, DateTime toDate, int financialYearFilterType, IEnumerable<int> jobList, bool isConsolidated, Period13Options option) {
            // The adapter and factory are shared by the year start lookup and both source reads,
            // and the returned lists are complete before the adapter is disposed.
            using (var adapter = new HuxleyAdapter(context.DbConnection)) {
                var factory = new QueryFactory();
                var repository = new JobProfitAndLossSource(adapter, factory, fromDate, toDate, GetYearStart(adapter, factory, financialYearFilterType, toDate), option);
                // Only profit and loss account types reach the history read. The job list is
                // applied later, in memory, in GetJobRows.
                var reportFilter = AccountFields.AcctType.In(JobTransactionRepository.ProfitAndLossAccountTypes);
                return isConsolidated ? GetSummaries(repository, reportFilter, jobList.ToList()) : GetJobRows(repository, reportFilter, jobList.ToList());
            }
        }

        /// <summary>
        /// The start of the current, last or next fiscal year; any other value gives the start of
        /// the to date's fiscal year.
        /// </summary>
        private static DateTime GetYearStart(IDataAccessAdapter adapter, QueryFactory factory, int financialYearFilterType, DateTime toDate) {
            // Single throws unless the accounting property table holds exactly one row.
            var accountingProperties = adapter.FetchQueryEntity(factory.AccountingProperty).Single();
            var fiscalPeriodHelper = new FiscalPeriodHelper(accountingProperties.CurrentFiscalYear, accountingProperties.LastFiscalMonth);
            // Current, last and next are counted from the helper's current financial year. The
            // default case takes the start of the fiscal year that contains the to date.
            switch ((FinancialYearModifiers) financialYearFilterType) {
                case FinancialYearModifiers.CurrentYear:
                    return fiscalPeriodHelper.GetFiscalStartDate(fiscalPeriodHelper.CurrentFinancialYear).Value;
                case FinancialYearModifiers.Last:
                    return fiscalPeriodHelper.GetFiscalStartDate(fiscalPeriodHelper.CurrentFinancialYear - 1).Value;
                case FinancialYearModifiers.Next:
                    return fiscalPeriodHelper.GetFiscalStartDate(fiscalPeriodHelper.CurrentFinancialYear + 1).Value;
                default:
                    fiscalPeriodHelper.GetFiscalPeriodData(toDate, out _, out _, out var fiscalStartDate, out _);
                    return fiscalStartDate;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rows whose year to date and selected period are both zero are dropped before grouping by
        /// account id, even when their beginning balance is not zero. The three figures of the kept
        /// rows are summed, and the job is left null.
        /// </summary>
        private static IList<RptJobProfitAndLoss> GetSummaries(JobProfitAndLossSource repository, IPredicate reportFilter, List<int> jobFilterList) {
            var resultList = GetJobRows(repository, reportFilter, jobFilterList);
            return resultList.Where(x => (x.YearToDate != decimal.Zero || x.SelectedPeriod != decimal.Zero))
                .GroupBy(e => e.Account.Id).Select(x => new RptJobProfitAndLoss {
                    Account = x.First().Account,
                    Job = null,
                    YearToDate = x.Sum(l => l.YearToDate),
                    SelectedPeriod = x.Sum(l => l.SelectedPeriod),
                    BeginningBalance = x.Sum(l => l.BeginningBalance)
                })
                .ToList();
        }

        /// <summary>
        /// One row per account and job of the job filter list.
        /// </summary>
        private static IList<RptJobProfitAndLoss> GetJobRows(JobProfitAndLossSource repository, IPredicate reportFilter, List<int> jobFilterList) {
            var rows = repository.ReadProfitAndLoss(reportFilter);
            var previousPeriodAmountList = repository.ReadPrePeriodAmount_JobProfitAndLoss(rows);
            // Pairs whose two cut amounts are both zero are left out. The keys are unique because
            // the source already grouped by them.
            var journalDic = previousPeriodAmountList.Where(x => x.PostToDateAmount != decimal.Zero || x.PreFromDateAmount != decimal.Zero).ToDictionary(x => x.Key, x => new JobPnLJournalInfo {PreFromDateAmount = x.PreFromDateAmount, PostToDateAmount = x.PostToDateAmount });
            var incomeType = new[] {(int) AcctType.Income, (int) AcctType.ExpIncome, (int) AcctType.Other};
            return rows.Select(row => {
                // History balances carry the account's own sign while journal amounts are debits
                // positive. For the Income, ExpIncome and Other types the journal amounts are
                // therefore negated to match.
                var sign = incomeType.Contains((short) row["AcctType"]) ? -1 : 1;
                var postToDateAmount = decimal.Zero;
                var preFromDateAmount = decimal.Zero;
                // When the lookup gives null, the pair has no cut-day amounts and both stay zero.
                var jobPnLJournalInfo = journalDic.GetValueElseDefault($"{(int) row["His_AccountId"]}_{(int) row["His_JobId"]}");
                if (jobPnLJournalInfo != null) {
                    postToDateAmount = sign * jobPnLJournalInfo.PostToDateAmount;
                    preFromDateAmount = sign * jobPnLJournalInfo.PreFromDateAmount;
                }
                // Whole-month totals become exact-date figures: the post-to days leave YearToDate
                // and SelectedPeriod, and the pre-from days move from SelectedPeriod into
                // BeginningBalance. Example: SelectedPeriod 1000, pre-from 200 and post-to 50 give
                // 750, and opening 400 plus BeginBalance 300 plus 200 give 900. The job list
                // filter then drops rows of other jobs.
                return new RptJobProfitAndLoss {
                    Account = new RptAccountSummary {
                        Id = (int) row["His_AccountId"],
                        Identifier = (string) row["AccountIdentifier"],
                        AccountName = (string) row["AccountName"],
                        AccountType = (AccountType) (short) row["AcctType"]
                    },
                    Job = new RptJob {
                        Id = (int) row["His_JobId"],
                        Name = (string) row["Name"],
                        Identifier = (string) row["Identifier"],
                        Description = (string) row["Description"]
                    },
                    YearToDate = (decimal) row["YearToDate"] - postToDateAmount,
                    SelectedPeriod = (decimal) row["SelectedPeriod"] - preFromDateAmount - postToDateAmount,
                    BeginningBalance = (decimal) row["OpenningBalance"] + (decimal) row["BeginBalance"] + preFromDateAmount
                };
            }).Where(x => jobFilterList.Contains(x.Job.Id)).ToList();
        }

        #endregion
    }
}
