using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items that a price analysis takes.
    /// </summary>
    public class RfPriceAnalysisFilterProperties : IRfFilterProperties
    {
    }
}
