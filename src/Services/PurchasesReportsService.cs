/*
 * Serves the purchases reports: supplier ledger, payables reconciliation summary and detail,
 * supplier payment history, multi-period purchase analysis, and item purchase summary and detail.
 * Each method opens its own data-access context on the company file's connection. It then calls
 * one repository with its arguments and returns the result. Only the payment history call converts
 * its filter before passing it on; the others pass their arguments as received.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.Report.Services.Repositories.Purchases;
using VALNEVIK.Huxley.ServiceModel;

using VALNEVIK.Huxley.Services.Core;

namespace VALNEVIK.Huxley.Report.Services.Services
{
	[RegisterProfiledType(typeof(IPurchasesReportsService), ProductCode.Unknown, ComplianceRegion.Unknown)]
	[EndpointContract(typeof(IPurchasesReportsService))]
	public class PurchasesReportsService : Service, IPurchasesReportsService
	{
		public PurchasesReportsService(ICompanyFile cf)
			: base(cf)
		{
		}

		public IEnumerable<IRptSupplierLedger> GetSupplierLedger(DateTime fromDate, DateTime toDate)
		{
			using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
				return SupplierLedgerRepository.GetSupplierLedger(context, fromDate, toDate);
			}
		}

		/// <summary>
		/// The summary and detail reconciliation methods take the same four arguments in the same
		/// order and pass them straight to their repositories.
		/// </summary>
		public IEnumerable<IRptPayablesAgeingSummary> GetReconciliationSummary(DateTime asOfDate, bool useBillTerms, bool reconciliationReport, bool 
            include0Balances)
		{
			using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
				return PayablesReconciliationSummaryRepository.GetReconciliationSummary(context, asOfDate, useBillTerms, reconciliationReport, include0Balances);
			}
		}

		public IEnumerable<IRptPayablesReconciliationDetail> GetReconciliationDetail(DateTime asOfDate, bool useBillTerms, bool reconciliationReport, bool include0Balances)
		{
			using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
				return PayablesReconciliationDetailRepository.GetReconciliationDetail(context, asOfDate, useBillTerms, reconciliationReport, include0Balances);
			}
		}

		public IEnumerable<IRptSupplierPaymentHistory> GetSupplierPaymentHistory(DateTime fromDate, DateTime toDate, RFSupplierPaymentHistoryFilterProperties filterProperties)
		{
			using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
                // Wraps the incoming payment history filter in the repository's filter type, and
                // passes the date range as separate arguments.
                return SupplierPaymentHistoryRepository.GetSupplierPaymentHistory(context, fromDate, toDate, new RptSupplierPaymentHistoryFilterProperties(filterProperties));
			}
		}

        public IEnumerable<IRptItemAnalysePurchasesMultiPeriod> GetItemAnalysePurchasesMultiPeriod(RfItemAnalysePurchasesMultiPeriodFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return ItemAnalysePurchasesMultiPeriodRepository.GetItemAnalysePurchasesMultiPeriod(context, filterProperties);
            }
        }

        public IEnumerable<IRptItemPurchasesSummary> GetItemPurchasesSummary(RfItemPurchasesFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // The summary and detail methods each create a new ItemPurchasesRepository and
                // pass it the same filter type.
                ItemPurchasesRepository repository = new ItemPurchasesRepository();
                return repository.GetItemPurchasesSummary(context, filterProperties);
            }
        }

        public IEnumerable<IRptItemPurchasesDetail> GetItemPurchasesDetail(RfItemPurchasesFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return new ItemPurchasesRepository().GetItemPurchasesDetail(context, filterProperties);
            }
        }
    }
}
