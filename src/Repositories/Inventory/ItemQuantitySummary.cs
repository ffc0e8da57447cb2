/*
 * Holds a decimal quantity for one item at one location.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public class ItemQuantitySummary
    {
        public int ItemId { get; set; }

        public int LocationId { get; set; }

        public decimal Quantity { get; set; }
    }
}
