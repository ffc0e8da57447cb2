/*
 * Converts amounts between tax-inclusive and tax-exclusive forms for a given tax code. The
 * constructor copies the tax code projections into TaxCode records and keeps each consolidated
 * code's member ids. The conversion methods return the amount unchanged for an unknown code.
 * Otherwise they apply its rate as a percentage, negated for withholding types. Consolidated codes
 * combine their members, and luxury car tax applies only above a threshold that is weighed against
 * the rate of the code named "GST".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class TaxCalculationHelper
    {
        internal class TaxCode
        {
            public TaxCode() {}

            public int Id { get; set; }
            public string Code { get; set; }
            public TaxCodeType Type { get; set; }
            public double Rate { get; set; }
            public decimal Threshold { get; set; }
        }

        /// <summary>
        /// Tax codes keyed by id, copied from the projections.
        /// </summary>
        private readonly Dictionary<int, TaxCode> _taxCodes;
        /// <summary>
        /// Only codes with at least one child appear here, keyed by the consolidated code's id.
        /// </summary>
        private readonly Dictionary<int, IEnumerable<int>> _consolidatedTaxCodes;

        private TaxCode _gstTaxCode;

        /// <summary>
        /// The tax codes by id, and each consolidated code's member codes.
        /// </summary>
        public TaxCalculationHelper(IDictionary<int, ITaxCodeProjection> taxCodes)
        {
            _taxCodes = taxCodes.Values.ToDictionary(t => t.Id, t => new TaxCode { Id = t.Id, Code = t.Code, Type = t.TaxCodeType, Rate = t.Rate, Threshold = t.Threshold });
            _consolidatedTaxCodes = taxCodes.Values.Where(t => t.Children.Any()).ToDictionary(t => t.Id, t => (IEnumerable<int>)t.Children);
        }

        private TaxCode GstTaxCode
        {
            get
            {
                // The first code whose Code is "GST" is cached once found; while none is found,
                // the search runs again on every access.
                return _gstTaxCode ?? (_gstTaxCode = _taxCodes.Values.FirstOrDefault(t => t.Code == "GST"));
            }
        }

        private bool IsWithholding(TaxCodeType codeType)
        {
            return (codeType == TaxCodeType.StandardWithholding) || (codeType == TaxCodeType.ExemptWithholding);
        }

        /// <summary>
        /// Calculate Amount Excluding Tax given Total (contain GST)
        /// </summary>
        public decimal GetTaxExclusiveAmount(int taxCodeId, decimal taxInclusiveAmount)
        {
            if (!_taxCodes.ContainsKey(taxCodeId))
            {
                return taxInclusiveAmount;
            }

            var taxCode = _taxCodes[taxCodeId];

            // A consolidated code with no member entry converts to the amount unchanged.
            if (taxCode.Type == TaxCodeType.Consolidated)
            {
                if (!_consolidatedTaxCodes.ContainsKey(taxCodeId))
                {
                    return taxInclusiveAmount;
                }

                // Luxury car tax is left out of the combined rate because it is charged only on
                // the part above its threshold; a withholding member's rate is taken off.
                var taxRate = _consolidatedTaxCodes[taxCodeId]
                    .Sum(t => _taxCodes.ContainsKey(t) && _taxCodes[t].Type != TaxCodeType.LuxuryCarTax ? (IsWithholding(_taxCodes[t].Type) ? -_taxCodes[t].Rate : _taxCodes[t].Rate) : 0);

                // For example, members at 10% and 5% give a combined rate of 15, so 115 becomes
                // 100. A member id missing from the tax codes adds nothing.
                var taxExclusiveAmount = taxInclusiveAmount / (decimal)(1 + taxRate / 100);

                var lvrTaxCode = _consolidatedTaxCodes[taxCodeId]
                        .Where(t => _taxCodes.ContainsKey(t) && _taxCodes[t].Type == TaxCodeType.LuxuryCarTax)
                        .Select(t => _taxCodes[t])
                        .FirstOrDefault();

                if (lvrTaxCode != null)
                {
                    var gstRate = IsWithholding(GstTaxCode.Type) ? -GstTaxCode.Rate : GstTaxCode.Rate;

                    // The threshold is taken out of its GST-inclusive form. With GST at 10, a
                    // luxury car rate of 33 and a threshold of 66000, it becomes 60000. 143000 at
                    // 10% first gives 130000, which is above 60000, so it is recomputed as (143000
                    // + 60000 × 0.33) / 1.43 ≈ 113846.15. Adding 10% of that plus 33% of its part
                    // above 60000 gives back 143000.
                    var threshold = lvrTaxCode.Threshold / (decimal)(1 + gstRate / 100);
                    if (Math.Abs(taxExclusiveAmount) > threshold)
                    {
                        taxExclusiveAmount = (taxInclusiveAmount + threshold * (decimal)(lvrTaxCode.Rate / 100)) / (decimal)(1 + (taxRate + lvrTaxCode.Rate) / 100);
                    }
                }

                // Rounded to four places, with midpoints away from zero.
                return Math.Round(taxExclusiveAmount, 4, MidpointRounding.AwayFromZero);
            }

            var taxAmount = GetTaxAmountOfTaxInclusiveAmount(taxCode, taxInclusiveAmount);

            // GetTaxAmountOfTaxInclusiveAmount returns exclusive minus inclusive, a negative
            // amount for a positive rate, so adding it gives the exclusive amount. For example, at
            // 10%, 110 plus −10 is 100.
            return taxInclusiveAmount + Math.Round(taxAmount, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Calculate Amount Including Tax given Sub total
        /// </summary>
        public decimal GetTaxInclusiveAmount(int taxCodeId, decimal taxExclusiveAmount)
        {
            if (!_taxCodes.ContainsKey(taxCodeId))
            {
                return taxExclusiveAmount;
            }

            var taxCode = _taxCodes[taxCodeId];
            if (taxCode.Type == TaxCodeType.Consolidated)
            {
                if (!_consolidatedTaxCodes.ContainsKey(taxCodeId))
                {
                    return taxExclusiveAmount;
                }

                // Each member's tax is worked out on the same exclusive amount and the amounts are
                // added, then rounded to eight places. A member missing from the tax codes adds
                // zero.
                var taxAmount = _consolidatedTaxCodes[taxCodeId]
                    .Sum(t => _taxCodes.ContainsKey(t) ? GetTaxAmountOfTaxExclusiveAmount(_taxCodes[t], taxExclusiveAmount) : decimal.Zero);

                return taxExclusiveAmount + Math.Round(taxAmount, 8, MidpointRounding.AwayFromZero);
            }
            else
            {
                var taxAmount = GetTaxAmountOfTaxExclusiveAmount(taxCode, taxExclusiveAmount);

                return taxExclusiveAmount + Math.Round(taxAmount, 8, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// A withholding code's rate is negated, so 20% withholding on 100 gives −20. Luxury car
        /// tax grosses the amount up by the GST rate and returns zero unless the result exceeds the
        /// threshold in absolute value.
        /// </summary>
        private decimal GetTaxAmountOfTaxExclusiveAmount(TaxCode taxCode, decimal taxExclusiveAmount)
        {
            if (taxCode.Type == TaxCodeType.LuxuryCarTax)
            {
                var gstRate = IsWithholding(GstTaxCode.Type) ? -GstTaxCode.Rate : GstTaxCode.Rate;
                var taxableAmount = taxExclusiveAmount * (decimal)(1 + gstRate / 100);

                if (Math.Abs(taxableAmount) > taxCode.Threshold)
                {
                    return (taxableAmount - taxCode.Threshold) * (decimal)(gstRate / (1 + gstRate)) * (decimal)(taxCode.Rate / 100);
                }

                return decimal.Zero;
            }

            var taxRate = IsWithholding(taxCode.Type) ? -taxCode.Rate : taxCode.Rate;
            return taxExclusiveAmount * (decimal)(taxRate / 100);
        }

        /// <summary>
        /// Luxury car tax converts its threshold the same way as GetTaxExclusiveAmount does and
        /// returns zero at or below it. For other codes, a rate of 10 on 110 gives 100 − 110 = −10.
        /// </summary>
        private decimal GetTaxAmountOfTaxInclusiveAmount(TaxCode taxCode, decimal taxInclusiveAmount)
        {
            if (taxCode.Type == TaxCodeType.LuxuryCarTax)
            {
                var gstRate = IsWithholding(GstTaxCode.Type) ? -GstTaxCode.Rate : GstTaxCode.Rate;
                var threshold = taxCode.Threshold / (decimal)(1 + gstRate / 100);
                if (Math.Abs(taxInclusiveAmount) > threshold)
                {
                    return (taxInclusiveAmount + threshold * (decimal)(taxCode.Rate / 100))
                            / (decimal)(1 + taxCode.Rate / 100) - taxInclusiveAmount;
                }
                return decimal.Zero;
            }

            var rate = IsWithholding(taxCode.Type) ? -taxCode.Rate : taxCode.Rate;
            return taxInclusiveAmount / (decimal)(1 + rate / 100) - taxInclusiveAmount;
        }
    }
}
