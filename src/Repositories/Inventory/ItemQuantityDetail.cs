/*
 * Holds one line's item id, order type id and decimal quantity, keyed by LineId.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public class ItemQuantityDetail
    {
        public int LineId { get; set; }

        public int ItemId { get; set; }

        public int ItemOrderTypeId { get; set; }

        public decimal Quantity { get; set; }
    }
}
