/*
 * Sales view of a multi-period item analysis: the id goes to the RptItemAnalyseMultiPeriod base.
 * Callers set the sales, cost and unit totals and the matching per-period arrays, and the arrays
 * stay null until assigned.
 */
using VALNEVIK.Huxley.Report.Services.Entities.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities.Sales
{
    using System;

    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;

    [Serializable]
    public class RptItemAnalyseSalesMultiPeriod : RptItemAnalyseMultiPeriod, IRptItemAnalyseSalesMultiPeriod
    {
        public RptItemAnalyseSalesMultiPeriod(int id)
            : base(id)
        {
        }

        public decimal TotalSales { get; set; }

        public decimal TotalCostOfSales { get; set; }

        public decimal TotalSoldUnits { get; set; }

        public decimal[] SalesPeriods { get; set; }

        public decimal[] SoldUnitsPeriods { get; set; }

        public decimal[] CostOfSalesPeriods { get; set; }
    }
}
