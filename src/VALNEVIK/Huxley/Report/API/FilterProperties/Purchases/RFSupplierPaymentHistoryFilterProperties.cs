using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    /// <summary>
    /// The suppliers whose payments the history takes (all when none are listed), the letters their
    /// identifiers must hold, and the ranges of the group.
    /// </summary>
    public class RFSupplierPaymentHistoryFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> SupplierFilters { get; set; }
        public string Identifier { get; set; }
        public SupplierPaymentHistoryFilterGroup SupplierPaymentHistoryFilterGroup { get; set; }
    }
}
