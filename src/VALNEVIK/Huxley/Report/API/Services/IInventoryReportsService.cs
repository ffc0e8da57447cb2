/*
 * Contract for the inventory reports: each method returns the rows of one report. Most of them are
 * narrowed by their own filter object, and several come back as composites that wrap Records.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.API.Inventory;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface IInventoryReportsService
    {
        /// <summary>
        /// The composite also reports HasMultipleLocations beside its rows.
        /// </summary>
        IRptItemListSummaryComposite GetItemListSummary(RfItemListSummaryFilterProperties filterProperties);
        IEnumerable<IRptItemsSalesHistory> GetItemsSalesHistory(RfItemSalesHistoryFilterProperties filterProperties);
        /// <summary>
        /// Takes only an as-of date, with no filter object.
        /// </summary>
        IEnumerable<IRptInventoryValueReconciliation> GetInventoryValueReconciliation(DateTime asOf);
        IRptAnalyseInventorySummaryComposite GetAnalyseInventorySummary(RfAnalyseInventorySummaryFilterProperties filterProperties);
        /// <summary>
        /// Takes no parameters, so nothing passed here narrows its rows.
        /// </summary>
        IRptAnalyseInventoryDetailComposite GetAnalyseInventoryDetail();
        IEnumerable<IRptItemsRegisterDetail> GetItemsRegisterDetail(RfItemRegisterDetailsFilterProperties filter);
        IEnumerable<IRptItemTransactions> GetInventoryItemTransactions(RfInventoryItemTransactionsFilterProperties filterProperties);
        IEnumerable<IRptInventoryCountSheet> GetInventoryCountSheet(RfInventoryCountSheetFilterProperties filterProperties);
        IEnumerable<IRptItemsRegisterSummary> GetItemsRegisterSummary(RfItemRegisterSummaryFilterProperties filter);
        /// <summary>
        /// Takes no parameters and returns a plain sequence of auto-build items.
        /// </summary>
        IEnumerable<IRptAutoBuildItem> GetAutoBuildItemList();
        IRptPriceAnalysisComposite GetPriceAnalysis(RfPriceAnalysisFilterProperties filter);
    }
}
