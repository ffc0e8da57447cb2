/*
 * Serves the sales reports for one company file. Each public method opens an adapter context on
 * the file's connection, passes it to a sales repository and disposes it when done. Some methods
 * adjust their inputs first: null id lists become empty lists, and wrapped filter property types
 * are built from the raw ones. Two methods return composites that pair the report rows with custom
 * list, value and field definitions read through the same context. The reconciliation summary can
 * be narrowed to chosen cards after it is read.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Sales;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.Report.Services.Repositories.Sales;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.Core;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Services
{
    /// <summary>
    /// Service class for retrieving Sales Reports
    /// </summary>
    [RegisterProfiledType(typeof(ISalesReportsService), ProductCode.None, ComplianceRegion.None)]
    [EndpointContract(typeof(ISalesReportsService))]
    public class SalesReportsService : Service, ISalesReportsService
    {
        /// <summary>
        /// The company file given to the base class supplies the connection used by every report
        /// method.
        /// </summary>
        public SalesReportsService(ICompanyFile cf) : base(cf) { }

        public IEnumerable<IRptCustomerLedger> GetCustomerLedger(DateTime fromDate, DateTime toDate)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return CustomerLedgerRepository.GetCustomerLedger(context, fromDate, toDate);
            }
        }

        public IEnumerable<IRptCustomerSaleDetail> GetCustomerSaleDetail(DateTime fromDate, DateTime toDate, SaleReportStatus status, IEnumerable<int> salePersonList, IEnumerable<int> customerList)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Null salesperson or customer lists are replaced with empty lists, and non-null
                // ones are copied into new lists, so the repository always receives a list.
                return CustomerSaleDetailRepository.GetCustomerSaleDetail(context, fromDate, toDate, status, (salePersonList == null) ? new List<int>() : salePersonList.ToList(), (customerList == null) ? new List<int>() : customerList.ToList());
            }
        }

        public IEnumerable<IRptReceivablesReconciliationDetail> GetAgeingDetail(DateTime asOfDate, bool useInvoiceTerms, bool reconciliationReport, bool include0Balances)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // The three flags are passed through unchanged; this method adds no filtering of
                // its own.
                return ReceivablesAgeingDetailRepository.GetAgeingDetail(context, asOfDate, useInvoiceTerms, reconciliationReport, include0Balances);
            }
        }

        public IEnumerable<IRptItemSaleDetail> GetItemSaleDetail(DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return ItemSaleDetailRepository.GetItemSaleDetail(context, fromDate, toDate, status);
            }
        }

        public IEnumerable<IRptReceivableReconciliationSummary> GetReceivableReconciliationSummary(DateTime asOfDate, bool useInvoiceTerms, bool show0Balances, IEnumerable<int> cardIdsToFilter)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // A non-empty card list keeps only the summaries of those cards.
                var summaries = ReceivablesAgeingDetailRepository.GetReceivableReconciliationSummary(context, asOfDate, useInvoiceTerms, show0Balances);
                // The card list is searched for each summary, so with [3, 9] only summaries whose
                // CardSummary.Id is 3 or 9 stay. The filtered result is materialized into a list,
                // while the unfiltered one is returned as the repository gave it.
                return cardIdsToFilter == null || !cardIdsToFilter.Any() ? summaries : summaries.Where(s => cardIdsToFilter.Contains(s.CardSummary.Id)).ToList();
            }
        }

        /// <summary>
        /// The records come back with the item custom lists, list values and fields, so the report
        /// can label the item custom data of each row.
        /// </summary>
        public IRptItemAnalyseSalesComposite GetItemAnalyseSales(DateTime fromDate, DateTime toDate, RfItemAnalyseSalesFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // All four reads share the one context and run in the order written, each
                // finishing before the context is disposed.
                var composite = new RptItemAnalyseSalesComposite
                {
                    Records = ItemAnalyseSalesRepository.GetItemAnalyseSales(context, fromDate, toDate, new RptItemAnalyseSalesFilterProperties(filterProperties)),
                    CustomLists = CustomValuesRepository.GetCustomLists(context, CustomListType.Item),
                    CustomListValues = CustomValuesRepository.GetCustomListValues(context, CustomListType.Item),
                    CustomFields = CustomValuesRepository.GetCustomFields(context, CustomFieldType.Item)
                };
                return composite;
            }
        }

        /// <summary>
        /// The summary carries card maintenance custom lists, values and fields alongside its
        /// records.
        /// </summary>
        public IRptItemSaleSummaryComposite GetItemSaleSummary(DateTime fromDate, DateTime toDate, SaleReportStatus status, RfItemSaleSummaryFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // The three custom reads all use the card maintenance kind, so the list, value and
                // field definitions returned match one another.
                var composite = new RptItemSaleSummaryComposite
                {
                    Records = ItemSaleSummaryRepository.GetItemSaleSummary(context, fromDate, toDate, status, new RptItemSaleSummaryFilterProperties(filterProperties)),
                    CustomLists = CustomValuesRepository.GetCustomLists(context, CustomListType.CardMaintenance),
                    CustomListValues = CustomValuesRepository.GetCustomListValues(context, CustomListType.CardMaintenance),
                    CustomFields = CustomValuesRepository.GetCustomFields(context, CustomFieldType.CardMaintenance)
                };
                return composite;
            }
        }

        public IEnumerable<IRptItemAnalyseSalesMultiPeriod> GetItemAnalyseSalesMultiPeriod(RfItemAnalyseSalesMultiPeriodFilterProperties filterProperties)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // The filter properties go to the repository as given, without being wrapped into
                // a report filter type as in the other filtered methods.
                return ItemAnalyseSalesMultiPeriodRepository.GetItemAnalyseSalesMultiPeriod(context, filterProperties);
            }
        }
    }
}
