using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.API.FilterProperties
{
    /// <summary>
    /// The accounts that a general ledger detail report takes; none given takes every account.
    /// </summary>
    public class RfGeneralLedgerDetailFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> AccountFilters { get; set; }
    }
}
