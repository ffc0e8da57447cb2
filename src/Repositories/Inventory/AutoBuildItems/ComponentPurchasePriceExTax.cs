namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	public struct ComponentPurchasePriceExTax
	{
		public decimal TaxExclusiveAmount { get; set; }

		public static ComponentPurchasePriceExTax CalculateComponentUnitCost(LastPurchasedPriceExTax? lastPurchasedPriceExTax, StandardCostExTax? standardCostExTax, LastPriceExTax lastPriceExTax)
		{
			// Falls back from last purchased price to standard cost to last price. The cast to the
			// interface lets ?? choose across the different struct types.
			var unitPrice = ((IComponentPriceExTax) lastPurchasedPriceExTax ?? standardCostExTax ?? lastPriceExTax).CalculateUnitCost();
			return new ComponentPurchasePriceExTax { TaxExclusiveAmount = unitPrice };
		}
	}
}
