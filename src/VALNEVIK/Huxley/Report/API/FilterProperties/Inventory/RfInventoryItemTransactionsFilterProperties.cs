using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items, dates and journals that an item transactions report takes.
    /// </summary>
    public class RfInventoryItemTransactionsFilterProperties : IRfFilterProperties
    {
    }
}
