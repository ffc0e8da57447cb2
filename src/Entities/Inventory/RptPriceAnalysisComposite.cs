/*
 * Composite of price analysis rows; it adds nothing to the generic RptComposite it derives from.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Entities.Inventory
{
    public class RptPriceAnalysisComposite : RptComposite<IRptPriceAnalysis>, IRptPriceAnalysisComposite
    {
    }
}
