namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptCurrency
    {
        string Code { get; }
    }
}
