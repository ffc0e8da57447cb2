using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and months that an items sales history takes.
    /// </summary>
    public class RfItemSalesHistoryFilterProperties : IRfFilterProperties
    {
    }
}
