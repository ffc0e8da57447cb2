using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items that an analyse inventory summary takes.
    /// </summary>
    public class RfAnalyseInventorySummaryFilterProperties : IRfFilterProperties
    {
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
        public ProductCode Product { get; set; }
        public bool IncludeZeroQuantities { get; set; }
    }
}
