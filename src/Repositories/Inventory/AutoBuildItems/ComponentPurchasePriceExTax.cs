namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	public struct ComponentPurchasePriceExTax
	{
		public decimal TaxExclusiveAmount { get; set; }

		public static ComponentPurchasePriceExTax CalculateComponentUnitCost(LastPurchasedPriceExTax? lastPurchasedPriceExTax, StandardCostExTax? standardCostExTax, LastPriceExTax lastPriceExTax)
		{
			// Falls back from last purchased price to standard cost to last price. The casts to the
			// interface let ?? choose across the different struct types.
			var unitPrice = ((IComponentPriceExTax) lastPurchasedPriceExTax ?? (IComponentPriceExTax) standardCostExTax ?? lastPriceExTax).CalculateUnitCost();
			return new ComponentPurchasePriceExTax { TaxExclusiveAmount = unitPrice };
		}
	}
}
