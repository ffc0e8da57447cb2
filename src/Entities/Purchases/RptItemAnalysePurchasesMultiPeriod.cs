/*
 * Purchases view of a multi-period item analysis: the id goes to the RptItemAnalyseMultiPeriod
 * base, and callers set the totals and the per-period purchase and unit arrays, which stay null
 * until assigned.
 */
using VALNEVIK.Huxley.Report.Services.Entities.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities.Purchases
{
    using System;

    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

    [Serializable]
    public class RptItemAnalysePurchasesMultiPeriod : RptItemAnalyseMultiPeriod, IRptItemAnalysePurchasesMultiPeriod
    {
        public RptItemAnalysePurchasesMultiPeriod(int id)
            : base(id)
        {
        }

        public decimal TotalPurchases { get; set; }

        public decimal TotalUnitsBought { get; set; }

        public decimal[] PurchasesPeriods { get; set; }

        public decimal[] UnitsBoughtPeriods { get; set; }
    }
}
