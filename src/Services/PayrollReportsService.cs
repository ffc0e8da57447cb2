/*
 * Serves the payroll register summary for a date range. It opens a data-access context on the
 * company file's connection, forwards the dates to the repository, and returns its rows before the
 * context is disposed.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Services.Core;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.ServiceModel;

namespace VALNEVIK.Huxley.Report.Services.Services
{
	[RegisterProfiledType(typeof (IPayrollReportsService), ProductCode.Unknown, ComplianceRegion.Unknown)]
	[EndpointContract(typeof (IPayrollReportsService))]
	public class PayrollReportsService : Service, IPayrollReportsService
	{
		public PayrollReportsService(ICompanyFile cf) : base(cf)
		{
		}

		/// <summary>
		/// Passes both dates through as given; this method does no range checks.
		/// </summary>
		public IEnumerable<IRptRegisterSummary> GetRegisterSummary(DateTime fromDate, DateTime toDate)
		{
			using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
				return EmployeeRegisterSummaryRepository.GetRegisterSummary(context, fromDate, toDate);
			}
		}
	}
}
