/*
 * Serializable sale line that derives a displayed unit price from its stored amounts. Price
 * returns IncTaxPrice for tax-inclusive lines and UnitAmountValue otherwise. IncTaxPrice rebuilds
 * a pre-discount, tax-inclusive unit price from the line's Amount and TaxAmount, in both local and
 * foreign currency.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptItemSaleLine : IRptItemSaleLine
    {
        public bool IsTaxInclusive { get; set; }

        public int? ItemId { get; set; }
        public IRptItemSummary Item { get; set; }

        public IAmount Price
        {
          get 
          { 
              // A missing UnitAmountValue becomes a zero amount with no currency, and IncTaxPrice
              // never returns null either, so Price is never null.
              return IsTaxInclusive ? IncTaxPrice : UnitAmountValue ?? new AmountValue(decimal.Zero, decimal.Zero, null);
          }
        }

        public IAmount IncTaxPrice 
        {
            get
            {
                // Zero units or a 100 percent discount would make a divisor below zero, so these
                // cases fall back to the stored unit amount. A null UnitCount does not match 0 and
                // goes on with a count of 1.
                if ((UnitCount == 0 || DiscountPercent == 100))
                {
                    return UnitAmountValue ?? new AmountValue(decimal.Zero, decimal.Zero, null);
                }
                decimal unitCount = UnitCount ?? decimal.One;

                decimal baseAmount = Amount == null ? decimal.Zero : Amount.ValueInLocalCurrency;
                decimal foreignAmount = Amount == null ? decimal.Zero : Amount.Value;
                decimal baseTaxAmount = TaxAmount == null ? decimal.Zero : TaxAmount.ValueInLocalCurrency;
                decimal foreignTaxAmount = TaxAmount == null ? decimal.Zero : TaxAmount.Value;
                int? currencyId = Amount == null ? (int?)null : Amount.ForeignCurrencyId;

                // Adds tax, divides by the units, then undoes the discount. Amount 80, tax 10, 2
                // units and a 10% discount give 90 / 2 = 45, then 45 / 0.9 = 50. The currency id
                // comes from Amount alone.
                return new AmountValue(((baseAmount + baseTaxAmount) / unitCount) / (1 - (DiscountPercent/100)),
                    ((foreignAmount + foreignTaxAmount) / unitCount) / (1 - (DiscountPercent / 100)), currencyId);
            }
        }

        public decimal? UnitAmount { get; set; }
        public IAmount UnitAmountValue { get; set; }

        public decimal? UnitAmountInclusive { get; set; }
        public IAmount UnitAmountInclusiveValue { get; set; }

        public decimal? UnitCount { get; set; }

        public decimal DiscountPercent { get; set; }

        public string Description { get; set; }

        public IAmount Amount { get; set; }

        public string TaxCode { get; set; }

        public IAmount TaxAmount { get; set; }

        public int? LocationId { get; set; }
        public IRptLocation Location { get; set; }

        public int? JobId { get; set; }
        public IRptJob Job { get; set; }

        public double? ItemSellUnit { get; set; }

        public double? ItemBuyUnit { get; set; }
    }
}
