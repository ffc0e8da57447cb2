/*
 * Read-only sales analysis row for one item, keyed by Id, with its summary, total sales value and
 * units sold as a decimal.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One item's sales analysis.
    /// </summary>
    public interface IRptItemAnalyseSales
    {
        int Id { get; }
        IRptItemSummary ItemSummary { get; }
        decimal TotalSales { get; }
        decimal UnitSold { get; }
    }
}
