/*
 * Pairs an item id with a decimal on-hand quantity.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public class ItemOnHandQuantity
    {
        public int ItemId { get; set; }

        public decimal Quantity { get; set; }
    }
}
