using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items, locations and dates that an items register detail takes.
    /// </summary>
    public class RfItemRegisterDetailsFilterProperties : IRfFilterProperties
    {
    }
}
