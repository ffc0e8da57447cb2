using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs
{
    /// <summary>
    /// One account's profit and loss for one job, or for all the asked jobs when Job is null.
    /// </summary>
    [Serializable]
    public class RptJobProfitAndLoss : IRptJobProfitAndLoss
    {
        public RptAccountSummary Account { get; set; }
        public RptJob Job { get; set; }
        public decimal YearToDate { get; set; }
        public decimal SelectedPeriod { get; set; }
        public decimal BeginningBalance { get; set; }
    }
}
