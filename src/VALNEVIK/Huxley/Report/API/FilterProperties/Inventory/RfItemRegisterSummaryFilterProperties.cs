using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    /// <summary>
    /// The items, locations and date that an items register summary takes.
    /// </summary>
    public class RfItemRegisterSummaryFilterProperties : IRfFilterProperties
    {
    }
}
