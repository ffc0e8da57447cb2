/*
 * Read-only set of card summaries, plus a flag telling whether customers are searched by id.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptCardComposite
    {
        IEnumerable<IRptCardSummary> Cards { get; }
        bool SearchCustomersById { get; }
    }
}
