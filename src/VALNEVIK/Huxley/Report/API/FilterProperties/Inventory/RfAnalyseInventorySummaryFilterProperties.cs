using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and locations that an analyse inventory summary takes.
    /// </summary>
    public class RfAnalyseInventorySummaryFilterProperties : IRfFilterProperties
    {
    }
}
