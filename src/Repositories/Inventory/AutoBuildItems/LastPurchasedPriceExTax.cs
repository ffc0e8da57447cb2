/*
 * The unit cost is the tax-exclusive price divided by items per buying unit, e.g. 12 / 4 = 3.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	public struct LastPurchasedPriceExTax : IComponentPriceExTax
	{
		public decimal TaxExclusiveAmount { private get; set; }
		public decimal ItemsPerBuyingUnit { private get; set; }

		public decimal CalculateUnitCost()
		{
			return TaxExclusiveAmount / ItemsPerBuyingUnit;
		}
	}
}
