using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Base
{
    /// <summary>
    /// The items that an item analysis takes: those listed (all when none are) that have the
    /// custom list values of the group; rows of all zeros only with IncludeZeroBalance.
    /// </summary>
    public class RfItemAnalyseBaseFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemFilters { get; set; }
        public RfItemFilterGroup ItemFilterGroup { get; set; }
        public bool IncludeZeroBalance { get; set; }
    }
}
