/*
 * Multi-period sales analysis filter: the base item filters plus a date range and the
 * SalesAnalyseMode to measure.
 */
using System;
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Sales
{
    public class RfItemAnalyseSalesMultiPeriodFilterProperties : RfItemAnalyseBaseFilterProperties
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public SalesAnalyseMode AnalyseMode { get; set; }
    }
}
