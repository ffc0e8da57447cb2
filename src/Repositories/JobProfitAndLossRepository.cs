using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Criteria;
using VALNEVIK.Huxley.Business.BusinessLayer;
using VALNEVIK.Huxley.Business.BusinessLayer.Reports.GL;
using VALNEVIK.Huxley.Business.BusinessLayer.Reports.Jobs;
using VALNEVIK.Huxley.CommonLedger.Utility;
using VALNEVIK.Huxley.DataAccess.EntityClasses;
using VALNEVIK.Huxley.DataAccess.FactoryClasses;
using VALNEVIK.Huxley.DataAccess.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Interfaces;
using VALNEVIK.Huxley.Services.Reporting.IO;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using DateTime = System.DateTime;

namespace VALNEVIK.Huxley.Report.Services.Repositories {
    internal static partial class JobProfitAndLossRepository {

        #region Nested Classes

        /// <summary>
        /// Holds the journal amounts for one account-and-job pair that fall before the from date
        /// and after the to date, so the period figures can be corrected.
        /// </summary>
        internal class JobPnLJournalInfo {

            public decimal PreFromDateAmount;
            public decimal PostToDateAmount;
        }

        #endregion

        #region Private Methods

        private static IList<RptJobProfitAndLoss> GetSummaries(List<int> jobFilterList) {
            var query = repository.ReadProfitAndLoss(reportFilter);
            var previousPeriodAmountList = repository.ReadPrePeriodAmount_JobProfitAndLoss(query);
            // Pairs with both amounts zero are dropped, so a missing key later means no
            // correction. Keys must be unique or ToDictionary throws.
            var journalDic = previousPeriodAmountList.Where(x => x.PostToDateAmount != decimal.Zero || x.PreFromDateAmount != decimal.Zero).ToDictionary(x => x.Key, x => new JobPnLJournalInfo {PreFromDateAmount = x.PreFromDateAmount, PostToDateAmount = x.PostToDateAmount });
            // These account types carry credit balances, so their journal amounts are negated
            // before being subtracted below.
            var incomeType = new[] {(int) AcctType.Income, (int) AcctType.ExpIncome, (int) AcctType.Other};
            IList<RptJobProfitAndLoss> resultList = query.Select(T => {
                var value = incomeType.Contains((short) T["AcctType"]) ? -1 : 1;
                var postToDateAmount = decimal.Zero;
                var preFromDateAmount = decimal.Zero;
                // The key is "accountId_jobId", e.g. account 12 and job 7 give "12_7"; it must
                // match the Key built by ReadPrePeriodAmount_JobProfitAndLoss.
                var jobPnLJournalInfo = journalDic.GetValueElseDefault($"{(int) T["His_AccountId"]}_{(int) T["His_JobId"]}");
                if (jobPnLJournalInfo != null) {
                    postToDateAmount = value * jobPnLJournalInfo.PostToDateAmount;
                    preFromDateAmount = value * jobPnLJournalInfo.PreFromDateAmount;
                }
                // Year to date drops later journals; the selected period drops both earlier and
                // later ones. Earlier journals move into the beginning balance, e.g. period 500
                // with pre 100 and post 50 gives 350, and the balance rises by 100.
                return new RptJobProfitAndLoss {
                    Account = new RptAccountSummary {
                        Id = (int) T["His_AccountId"],
                        Identifier = (string) T["AccountIdentifier"],
                        AccountName = (string) T["AccountName"],
                        AccountType = (AccountType) (short) T["AcctType"]
                    },
                    Job = new RptJob {
                        Id = (int) T["His_JobId"],
                        Name = (string) T["Name"],
                        Identifier = (string) T["Identifier"],
                        Description = (string) T["Description"]
                    },
                    YearToDate = (decimal) T["YearToDate"] - postToDateAmount,
                    SelectedPeriod = (decimal) T["SelectedPeriod"] - preFromDateAmount - postToDateAmount,
                    BeginningBalance = (decimal) T["OpenningBalance"] + (decimal) T["BeginBalance"] + preFromDateAmount
                };
            }).Where(x => jobFilterList.Contains(x.Job.Id)).ToList();
            // Rows with zero year to date and zero period are dropped before grouping, even when
            // their beginning balance is non-zero. The rest are totalled per account, with Job
            // left null.
            resultList = resultList.Where(x => (x.YearToDate != decimal.Zero || x.SelectedPeriod != decimal.Zero))
                .GroupBy(e => e.Account.Id).Select(x => new RptJobProfitAndLoss {
                    Account = x.First().Account,
                    Job = null,
                    YearToDate = x.Sum(l => l.YearToDate),
                    SelectedPeriod = x.Sum(l => l.SelectedPeriod),
                    BeginningBalance = x.Sum(l => l.BeginningBalance)
                })
                .ToList();
            return resultList;
        }

        #endregion
    }
}
