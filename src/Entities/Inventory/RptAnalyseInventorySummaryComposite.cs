/*
 * Serializable composite of inventory summary analysis rows that adds only a settable
 * HasMultipleLocations flag to the generic RptComposite; nothing here sets or reads it.
 */
using VALNEVIK.Huxley.Report.API.Entities.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Entities.Inventory
{
    using System;

    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

    [Serializable]
    public class RptAnalyseInventorySummaryComposite : RptComposite<IRptAnalyseInventorySummary>,
                                                       IRptAnalyseInventorySummaryComposite
    {
        public bool HasMultipleLocations { get; set; }
    }
}
