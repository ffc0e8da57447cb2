/*
 * Declares no members and serves as a type for item sales analysis rows.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales
{
    public interface IRptItemAnalyseSales
    {
    }
}
