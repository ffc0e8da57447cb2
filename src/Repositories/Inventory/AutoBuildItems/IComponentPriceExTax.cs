namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
	/// <summary>
	/// A component's price before tax, as a cost per item.
	/// </summary>
	public interface IComponentPriceExTax
	{
		decimal CalculateUnitCost();
	}
}
