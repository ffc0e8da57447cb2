using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Entities.Inventory
{
    /// <summary>
    /// The analyse inventory detail rows with the item custom lists and fields.
    /// </summary>
    public interface IRptAnalyseInventoryDetailComposite : IRptComposite<IRptAnalyseInventoryDetail>
    {
    }
}
