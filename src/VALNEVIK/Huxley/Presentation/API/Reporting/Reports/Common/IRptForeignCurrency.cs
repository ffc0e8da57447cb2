/*
 * A foreign currency given as its integer id and its code. RptForeignCurrency implements it.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptForeignCurrency
    {
        int ForeignCurrencyId { get; }
        string ForeignCurrencyCode { get; }
    }
}
