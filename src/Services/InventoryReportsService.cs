/*
 * Serves the inventory reports: item lists, sales history, value reconciliation, inventory
 * analysis, item registers, item transactions, count sheets, auto-build items and price analysis.
 * Each method opens its own data-access context on the company file's connection and disposes it
 * when its using block ends. Inside that block the method either returns a repository's rows
 * directly or fills a composite. A composite pairs the report records with the item custom lists,
 * list values and custom fields, all read through the same context. Some repositories are called
 * statically, others through a new instance created per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.API.Inventory;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Entities.Inventory;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.Report.Services.Repositories.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems;
using VALNEVIK.Huxley.Services.Core;
using VALNEVIK.Huxley.ServiceModel;

namespace VALNEVIK.Huxley.Report.Services.Services
{
	[RegisterProfiledType(typeof(IInventoryReportsService), ProductCode.Unknown, ComplianceRegion.Unknown)]
	[EndpointContract(typeof(IInventoryReportsService))]
	public class InventoryReportsService : Service, IInventoryReportsService
	{
        public InventoryReportsService(ICompanyFile cf)
            : base(cf)
        {
        }

        /// <summary>
        /// Returns true only for the Brisbane product code when the company setting also reports
        /// multiple locations. Because &amp;&amp; short-circuits, the setting is not queried for
        /// any other product.
        /// </summary>
        private bool HasMultipleLocations(IAdapterContext context)
        {
            return CompanyFile.ProductProfile.ProductCode == ProductCode.Brisbane && CompanySettingHelper.HasMultipleLocations(context);
        }

        public IRptItemListSummaryComposite GetItemListSummary(RfItemListSummaryFilterProperties filterProperties)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Fills the composite in a fixed order: the location flag, then the records, then
                // the item custom data. All steps share the one context.
                RptItemListSummaryComposite composite = new RptItemListSummaryComposite();
                composite.HasMultipleLocations = HasMultipleLocations(context);
                // Wraps the incoming filter in the repository's own filter type. ToList runs the
                // repository's sequence to completion before the context is disposed.
                composite.Records = ItemListSummaryRepository.GetItemListSummary(context, new RptItemListSummaryFilterProperties(filterProperties)).ToList();
                // Attaches the item custom lists, list values and custom fields so the report can
                // show item custom data next to each record. The same three calls appear in the
                // analysis and price composites.
                composite.CustomLists = CustomValuesRepository.GetCustomLists(context, CustomListType.Item);
                composite.CustomListValues = CustomValuesRepository.GetCustomListValues(context, CustomListType.Item);
                composite.CustomFields = CustomValuesRepository.GetCustomFields(context, CustomFieldType.Item);
                return composite;
            }
        }

        public IEnumerable<IRptItemsSalesHistory> GetItemsSalesHistory(RfItemSalesHistoryFilterProperties filterProperties)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Creates a new repository instance for each call, and passes the filter through
                // without conversion.
                ItemSalesHistoryRepository repository = new ItemSalesHistoryRepository();
                return repository.GetItemsSalesHistory(context, filterProperties);
            }
        }

        public IEnumerable<IRptInventoryValueReconciliation> GetInventoryValueReconciliation(DateTime asOf)
        {
            using (var context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return InventoryValueReconciliationRepository.GetInventoryValueReconciliation(context, asOf);
            }
        }



        public IRptAnalyseInventorySummaryComposite GetAnalyseInventorySummary(RfAnalyseInventorySummaryFilterProperties filterProperties)
        {
             using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                RptAnalyseInventorySummaryComposite composite = new RptAnalyseInventorySummaryComposite();
                // Unlike the summary composites, the detail composite below does not set
                // HasMultipleLocations.
                composite.HasMultipleLocations = HasMultipleLocations(context);
                composite.Records = AnalyseInventorySummaryRepository.GetAnalyseInventorySummary(context, filterProperties);
                composite.CustomLists = CustomValuesRepository.GetCustomLists(context, CustomListType.Item);
                composite.CustomListValues = CustomValuesRepository.GetCustomListValues(context, CustomListType.Item);
                composite.CustomFields = CustomValuesRepository.GetCustomFields(context, CustomFieldType.Item);
                return composite;
            }
        }

        public IRptAnalyseInventoryDetailComposite GetAnalyseInventoryDetail()
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                RptAnalyseInventoryDetailComposite composite = new RptAnalyseInventoryDetailComposite();
                // Takes no filter; the detail records come only from the context.
                composite.Records = AnalyseInventoryDetailRepository.GetAnalyseInventoryDetail(context);
                composite.CustomLists = CustomValuesRepository.GetCustomLists(context, CustomListType.Item);
                composite.CustomListValues = CustomValuesRepository.GetCustomListValues(context, CustomListType.Item);
                composite.CustomFields = CustomValuesRepository.GetCustomFields(context, CustomFieldType.Item);
                return composite;
            }
        }

        public IEnumerable<IRptItemsRegisterDetail> GetItemsRegisterDetail(RfItemRegisterDetailsFilterProperties filter)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return ItemsRegisterDetailRepository.GetItemsRegisterDetail(context, filter);
            }
        }


        public IEnumerable<IRptItemTransactions> GetInventoryItemTransactions(RfInventoryItemTransactionsFilterProperties filterProperties)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                InventoryItemTransactionRepository repository = new InventoryItemTransactionRepository();
                return repository.GetInventoryItemTransactions(context, filterProperties);
            }
        }

        public IEnumerable<IRptInventoryCountSheet> GetInventoryCountSheet(RfInventoryCountSheetFilterProperties filterProperties)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                InventoryCountSheetRepository repository = new InventoryCountSheetRepository();
                return repository.GetInventoryCountSheet(context, filterProperties);
            }
        }
        public IEnumerable<IRptItemsRegisterSummary> GetItemsRegisterSummary(RfItemRegisterSummaryFilterProperties filter)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                return ItemsRegisterSummaryRepository.GetItemsRegisterSummary(context, filter);
            }
        }

        public IEnumerable<IRptAutoBuildItem> GetAutoBuildItemList()
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                // Reads the compliance region from the licence's product profile, while
                // HasMultipleLocations reads the product code from the company file's product
                // profile.
                var region = CompanyFile.Licence.ProductProfile.ComplianceRegion;
                var autoBuildItemRepository = new AutoBuildItemRepository();
                return autoBuildItemRepository.GetAutoBuildItemList(context, region);
            }
        }

        /// <summary>
        /// Builds the same records-plus-item-custom-data composite as the analysis reports, with
        /// the records taken from the price analysis repository.
        /// </summary>
        public IRptPriceAnalysisComposite GetPriceAnalysis(RfPriceAnalysisFilterProperties filter)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                RptPriceAnalysisComposite composite = new RptPriceAnalysisComposite();
                composite.Records = PriceAnalysisRepository.GetPriceAnalysis(context, filter);
                composite.CustomLists = CustomValuesRepository.GetCustomLists(context, CustomListType.Item);
                composite.CustomListValues = CustomValuesRepository.GetCustomListValues(context, CustomListType.Item);
                composite.CustomFields = CustomValuesRepository.GetCustomFields(context, CustomFieldType.Item);
                return composite;
            }
        }
	}
}
