using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// A customer or supplier ledger row.
    /// </summary>
    public interface IRptLedgerFacet
    {
        IRptCardSummary Card { get; }
        decimal CardCurrentBalance { get; }
        decimal CardOpeningBalance { get; set; }
    }
}
