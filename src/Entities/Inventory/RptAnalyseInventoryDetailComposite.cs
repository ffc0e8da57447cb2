/*
 * Composite of inventory detail analysis rows, built on the generic RptComposite with no members
 * of its own.
 */
#region Usings

using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities.Inventory;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities.Inventory
{
    public class RptAnalyseInventoryDetailComposite : RptComposite<IRptAnalyseInventoryDetail>,
        IRptAnalyseInventoryDetailComposite
    {
    }
}
