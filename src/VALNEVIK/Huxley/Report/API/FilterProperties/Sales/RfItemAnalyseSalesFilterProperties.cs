namespace VALNEVIK.Huxley.Report.API.FilterProperties.Sales
{
    public class RfItemAnalyseSalesFilterProperties
    {
    }
}
