/*
 * Declares no members and is a type tag for payables ageing summaries.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases
{
    public interface IRptPayablesAgeingSummary
    {
    }
}
