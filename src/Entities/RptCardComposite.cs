/*
 * Serializable bundle that carries a set of card summaries together with a search flag. The class
 * only stores both values and does no work on them.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCardComposite : IRptCardComposite
    {
        public IEnumerable<IRptCardSummary> Cards { get; set; }
        public bool SearchCustomersById { get; set; }
    }
}
