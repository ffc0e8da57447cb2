/*
 * Holds one item id as a plain settable property.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
	public class ItemAutoBuild
    {
        public int ItemId { get; set; }
    }
}
