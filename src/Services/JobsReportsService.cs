/*
 * Serves three jobs reports: the job list, job transactions for a date range, and job profit and
 * loss. Each method opens a data-access context on the company file's connection, hands its
 * arguments to one static repository call, and returns the result. The context is disposed when
 * the using block ends.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.Services.Core;
using VALNEVIK.Huxley.ServiceModel;
namespace VALNEVIK.Huxley.Report.Services.Services
{
	[RegisterProfiledType(typeof(IJobsReportsService), ProductCode.Unknown, ComplianceRegion.Unknown)]
	[EndpointContract(typeof(IJobsReportsService))]
	public class JobsReportsService : Service, IJobsReportsService
	{
        public JobsReportsService(ICompanyFile cf)
            : base(cf)
        {
        }

        public IEnumerable<IRptJob> GetJobList()
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return JobListRepository.GetJobList(context);
            }
        }

        public IEnumerable<IRptJobTransaction> GetJobTransaction(DateTime fromDate, DateTime toDate, Period13Options p13Option, bool includeBalanceSheetAccounts)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Unlike the other calls in this file, this one also passes the company file
                // itself to the repository, alongside the context, the date range, the period 13
                // option and the balance-sheet flag.
                return JobTransactionRepository.GetJobTransaction(context, CompanyFile, fromDate, toDate, p13Option, includeBalanceSheetAccounts);
            }
        }

        public IEnumerable<IRptJobProfitAndLoss> GetJobProfitAndLoss(DateTime fromDate, DateTime toDate, int financialYearFilterType, IEnumerable<int> jobList, bool isConsolidated, Period13Options option)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Forwards the financial year filter as a plain integer, along with the optional
                // job selection and the consolidation flag; none of them is checked here.
                return JobProfitAndLossRepository.GetJobProfitAndLoss(context, fromDate, toDate, financialYearFilterType, jobList, isConsolidated, option);
            }
        }
    }
}
