/*
 * Serves the categories general ledger detail report. It opens a data-access context on the
 * company file's connection, passes every report argument unchanged to the repository, and returns
 * the repository's rows. The context is disposed when the using block ends, so the repository call
 * is the only work done with it.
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
	/// <summary>
	/// Registers the service under ICategoriesReportsService with the Unknown product code and
	/// compliance region, and exposes it through the same interface as its endpoint contract.
	/// </summary>
	[RegisterProfiledType(typeof(ICategoriesReportsService), ProductCode.Unknown, ComplianceRegion.Unknown)]
	[EndpointContract(typeof(ICategoriesReportsService))]
	public class CategoriesReportsService : Service, ICategoriesReportsService
	{
		public CategoriesReportsService(ICompanyFile cf) : base(cf)
		{
		}

		public IEnumerable<IRptCategoriesGeneralLedgerDetail> GetCategoriesGeneralLedgerDetail(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> cardsFilter, DateTime? v19MigrationCutOffDate)
		{
			using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
				return CategoriesGeneralLedgerDetailRepository.GetCategoriesGeneralLedgerDetail(context, fromDate, toDate, period13Option, cardsFilter, v19MigrationCutOffDate);
			}
		}
	}
}
