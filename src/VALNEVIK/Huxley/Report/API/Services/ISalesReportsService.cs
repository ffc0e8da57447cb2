/*
 * Declares the sales report reads: customer ledger and sale detail, item sale detail and summary
 * over a date range, receivables ageing and reconciliation as of one date, and item sales
 * analyses. Six give a sequence of rows; item sales analysis and item sale summary give one
 * composite each.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface ISalesReportsService
    {
        IEnumerable<IRptCustomerLedger> GetCustomerLedger(DateTime fromDate, DateTime toDate);
        /// <summary>
        /// salePersonList and customerList are lists of ids, passed next to the status and the date
        /// range.
        /// </summary>
        IEnumerable<IRptCustomerSaleDetail> GetCustomerSaleDetail(DateTime fromDate, DateTime toDate, SaleReportStatus status, IEnumerable<int> salePersonList, IEnumerable<int> customerList);
        IEnumerable<IRptReceivablesReconciliationDetail> GetAgeingDetail(DateTime asOfDate, bool useInvoiceTerms, bool reconciliationReport, bool include0Balances);
        IEnumerable<IRptItemSaleDetail> GetItemSaleDetail(DateTime fromDate, DateTime toDate, SaleReportStatus status);
        /// <summary>
        /// Unlike the ageing detail, this takes no reconciliation flag but a list of card ids to
        /// filter by.
        /// </summary>
        IEnumerable<IRptReceivableReconciliationSummary> GetReceivableReconciliationSummary(DateTime asOfDate, bool useInvoiceTerms, bool show0Balances, IEnumerable<int> cardIdsToFilter);
        IRptItemAnalyseSalesComposite GetItemAnalyseSales(DateTime fromDate, DateTime toDate, RfItemAnalyseSalesFilterProperties filterProperties);
        IRptItemSaleSummaryComposite GetItemSaleSummary(DateTime fromDate, DateTime toDate, SaleReportStatus status, RfItemSaleSummaryFilterProperties filterProperties);
        IEnumerable<IRptItemAnalyseSalesMultiPeriod> GetItemAnalyseSalesMultiPeriod(RfItemAnalyseSalesMultiPeriodFilterProperties filterProperties);
    }
}
