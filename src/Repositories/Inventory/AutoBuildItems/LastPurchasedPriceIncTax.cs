using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.ARLive.BusinessLayer.Extensions;

using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	public struct LastPurchasedPriceIncTax
	{
        public int? BuyTaxCodeId { private get; set; }
		public decimal TaxInclusiveAmount { private get; set; }
        public decimal ItemsPerBuyingUnit { private get; set; }

		public static LastPurchasedPriceIncTax From(int? componentBuyTaxCodeId, decimal componentLastPurchasedPrice, decimal componentItemsPerBuyingUnit)
		{
			return new LastPurchasedPriceIncTax
			{
				BuyTaxCodeId = componentBuyTaxCodeId,
				TaxInclusiveAmount = componentLastPurchasedPrice,
				ItemsPerBuyingUnit = componentItemsPerBuyingUnit,
			};
		}

		/// <summary>
		/// Returns null for a zero price so the caller falls through to the standard cost or the
		/// last price. The amount is kept per buying unit; the division happens later in
		/// CalculateUnitCost.
		/// </summary>
		public LastPurchasedPriceExTax? CalculateExTaxPurchasePrice(ComplianceRegion complianceRegion, IDictionary<int, ITaxCodeProjection> taxCodes)
		{
			//An auto build item can have no last purchased cost and no component can have no price.
			// In this case the unit cost should also be 0.
			if (TaxInclusiveAmount == 0.0M)
				return null;

			return new LastPurchasedPriceExTax
			{
				TaxExclusiveAmount = ExTax(complianceRegion, taxCodes, BuyTaxCodeId, TaxInclusiveAmount),
				ItemsPerBuyingUnit = ItemsPerBuyingUnit
			};
		}

		/// <summary>
		/// Given a tax code id and amount, calculates the tax exclusive amount.
		/// </summary>
		/// <returns>The tax exclusive amount.</returns>
		private static decimal ExTax(ComplianceRegion complianceRegion, IDictionary<int, ITaxCodeProjection> taxCodes, int? buyTaxCodeId, decimal amountInclusiveOfTax)
		{
			// Return the original value if no tax and the compliance region is None.
			if (complianceRegion == ComplianceRegion.None) return amountInclusiveOfTax;

			// With no buy tax code, or one that is not in taxCodes, the amount is treated as
			// already tax exclusive.
			if (!buyTaxCodeId.HasValue) return amountInclusiveOfTax;
			if (!taxCodes.ContainsKey(buyTaxCodeId.Value)) return amountInclusiveOfTax;

			return taxCodes[buyTaxCodeId.Value].GetTaxExclusiveAmount(taxCodes, amountInclusiveOfTax);
		}
	}
}
