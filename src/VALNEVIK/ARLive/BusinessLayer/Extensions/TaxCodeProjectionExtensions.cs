using System.Collections.Generic;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.Report.Services.Repositories;

namespace VALNEVIK.ARLive.BusinessLayer.Extensions
{
    public static class TaxCodeProjectionExtensions
    {
        /// <summary>
        /// The amount less the tax that it includes under the code, among the given codes.
        /// </summary>
        public static decimal GetTaxExclusiveAmount(this ITaxCodeProjection taxCode, IDictionary<int, ITaxCodeProjection> taxCodes, decimal amountInclusiveOfTax)
        {
            return new TaxCalculationHelper(taxCodes).GetTaxExclusiveAmount(taxCode.Id, amountInclusiveOfTax);
        }
    }
}
