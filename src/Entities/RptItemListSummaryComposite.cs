/*
 * RptComposite of item list summary rows, plus a flag that records whether the items span more
 * than one location.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptItemListSummaryComposite : RptComposite<IRptItemListSummary>, IRptItemListSummaryComposite
    {
        public bool HasMultipleLocations { get; set; }
    }
}
