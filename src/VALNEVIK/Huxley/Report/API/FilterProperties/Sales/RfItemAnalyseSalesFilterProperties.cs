/*
 * Item sales analysis filter that inherits everything from RfItemAnalyseBaseFilterProperties and
 * adds nothing.
 */
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Sales
{
    public class RfItemAnalyseSalesFilterProperties : RfItemAnalyseBaseFilterProperties
    {
    }
}
