using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items and locations that a count sheet takes.
    /// </summary>
    public class RfInventoryCountSheetFilterProperties : IRfFilterProperties
    {
    }
}
