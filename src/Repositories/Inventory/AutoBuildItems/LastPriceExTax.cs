/*
 * Holds a component's last price, already tax exclusive, and returns it unchanged as the unit
 * cost, without dividing by a buying unit.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	public struct LastPriceExTax: IComponentPriceExTax
	{
		public decimal TaxExclusiveAmount { private get; set; }

		public decimal CalculateUnitCost()
		{
			return TaxExclusiveAmount;
		}

		public static LastPriceExTax From(decimal componentLastPrice)
		{
			return new LastPriceExTax
			{
				TaxExclusiveAmount = componentLastPrice
			};
		}
	}
}
