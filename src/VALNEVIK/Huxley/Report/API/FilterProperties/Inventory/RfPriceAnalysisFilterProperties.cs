using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items that a price analysis takes.
    /// </summary>
    public class RfPriceAnalysisFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemIds { get; set; }
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }
}
