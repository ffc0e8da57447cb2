using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.API.Projections
{
    /// <summary>
    /// A tax code with its rate, type and luxury car tax threshold, the accounts that it posts to,
    /// and the codes that a consolidated code is made of.
    /// </summary>
    public interface ITaxCodeProjection
    {
        int Id { get; set; }
        string Code { get; set; }
        double Rate { get; set; }
        TaxCodeType TaxCodeType { get; set; }
        decimal Threshold { get; set; }
        int? CollectedAccountId { get; set; }
        int? PaidAccountId { get; set; }
        IList<int> Children { get; set; }
    }
}
