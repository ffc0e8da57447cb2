/*
 * Serializable, fully settable holder of an accrual profit and loss report: its rows, the gross,
 * operating and net profit totals, and the profit split accounts.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts
{
    [Serializable]
    public class RptProfitAndLossAccrualComposite : IRptProfitAndLossAccrualComposite
    {
        /// <summary>
        /// Stays null until a caller assigns it, because no initializer supplies an empty sequence.
        /// </summary>
        public IEnumerable<IRptProfitAndLossAccrual> Records { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal OperatingProfit { get; set; }
        public decimal NetProfit { get; set; }
        public IEnumerable<IRptProfitSplitAccount> ProfitSplitAccounts { get; set; }
    }
}
