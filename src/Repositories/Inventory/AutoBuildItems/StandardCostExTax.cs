/*
 * Holds a component's standard cost per buying unit, and CalculateUnitCost divides it by items per
 * buying unit, e.g. 20 / 5 = 4.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	public struct StandardCostExTax : IComponentPriceExTax
	{
		public decimal TaxExclusiveAmount { private get; set; }
		public decimal ItemsPerBuyingUnit { private get; set; }

		public decimal CalculateUnitCost()
		{
			return TaxExclusiveAmount / ItemsPerBuyingUnit;
		}

		public static StandardCostExTax? From(decimal componentStandardCost, decimal componentItemsPerBuyingUnit)
		{
			//There is no Standard Cost
			if (componentStandardCost == 0.0M)
			{
				// A zero cost gives null, so callers treat it as absent rather than as a cost of
				// zero.
				return null;
			}

			return new StandardCostExTax
			{
				TaxExclusiveAmount = componentStandardCost,
				ItemsPerBuyingUnit = componentItemsPerBuyingUnit
			};
		}
	}
}
