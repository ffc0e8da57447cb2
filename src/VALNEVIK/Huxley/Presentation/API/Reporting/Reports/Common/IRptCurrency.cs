/*
 * A report currency, with an integer Id, a code and a description. RptCurrency implements it.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptCurrency
    {
        int Id { get; }
        string Code { get; }
        string Description { get; }
    }
}
