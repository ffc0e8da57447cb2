/*
 * Declares the purchase report reads, each giving a sequence of rows: supplier ledger and payment
 * history over a date range, payables summary and detail as of one date, and item purchase
 * analyses set by filter-property objects.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface IPurchasesReportsService
    {
        IEnumerable<IRptSupplierLedger> GetSupplierLedger(DateTime fromDate, DateTime toDate);
        /// <summary>
        /// Summary and detail take the same arguments: an as-of date, then flags for bill terms,
        /// the reconciliation form and zero balances.
        /// </summary>
        IEnumerable<IRptPayablesAgeingSummary> GetReconciliationSummary(DateTime asOfDate, bool useBillTerms, bool reconciliationReport, bool include0Balances);
        IEnumerable<IRptPayablesReconciliationDetail> GetReconciliationDetail(DateTime asOfDate, bool useBillTerms, bool reconciliationReport, bool include0Balances);
        IEnumerable<IRptSupplierPaymentHistory> GetSupplierPaymentHistory(DateTime fromDate, DateTime toDate, RFSupplierPaymentHistoryFilterProperties filterProperties);
        IEnumerable<IRptItemAnalysePurchasesMultiPeriod> GetItemAnalysePurchasesMultiPeriod(RfItemAnalysePurchasesMultiPeriodFilterProperties filterProperties);
        /// <summary>
        /// Item purchase summary and detail share one filter-property type.
        /// </summary>
        IEnumerable<IRptItemPurchasesSummary> GetItemPurchasesSummary(RfItemPurchasesFilterProperties filterProperties);
        IEnumerable<IRptItemPurchasesDetail> GetItemPurchasesDetail(RfItemPurchasesFilterProperties filterProperties);
    }
}
