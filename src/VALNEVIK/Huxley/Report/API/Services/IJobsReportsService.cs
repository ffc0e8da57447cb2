/*
 * Declares the job report reads: the job list, job transactions between two dates, and job profit
 * and loss for a list of job ids over a date range.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface IJobsReportsService
    {
        IEnumerable<IRptJob> GetJobList();
        IEnumerable<IRptJobTransaction> GetJobTransaction(DateTime fromDate, DateTime toDate, Period13Options p13Option, bool includeBalanceSheetAccounts);
        IEnumerable<IRptJobProfitAndLoss> GetJobProfitAndLoss(DateTime fromDate, DateTime toDate, int financialYearFilterType, IEnumerable<int> jobList, bool isConsolidated, Period13Options option);
    }
}
