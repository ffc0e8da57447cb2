/*
 * Contract for the accounts reports: general ledger detail, accrual profit and loss, and accrual
 * and cash account transactions, each taken over a from/to date range with a Period13Options
 * choice.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface IAccountsReportsService
    {
        IEnumerable<IRptGeneralLedgerDetail> GetGeneralLedgerDetail(DateTime fromDate, DateTime toDate, Period13Options p13Option, RfGeneralLedgerDetailFilterProperties filterProperties);
        /// <summary>
        /// Returns one composite that carries the profit totals, not a plain sequence of rows.
        /// </summary>
        IRptProfitAndLossAccrualComposite GetProfitAndLossAccrual(DateTime fromDate, DateTime toDate, Period13Options option);
        /// <summary>
        /// This is the only transactions call that takes a filter object; the cash variant is given
        /// just the range and the option.
        /// </summary>
        IEnumerable<IRptAccountTransactionsAccrual> GetAccountTransactionsAccrual(DateTime fromDate, DateTime toDate, Period13Options option, RfAccountTransactionsAccrualFilterProperties filterProperties);
        IEnumerable<IRptAccountTransactionsCash> GetAccountTransactionsCash(DateTime fromDate, DateTime toDate, Period13Options option);
    }
}
