/*
 * Multi-period purchases analysis filter: the base item filters plus a date range and a mode of
 * either dollars or quantity.
 */
using System;
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    public class RfItemAnalysePurchasesMultiPeriodFilterProperties : RfItemAnalyseBaseFilterProperties
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public PurchaseAnalyseMode AnalyseMode { get; set; }
    }
}
