/*
 * Declares no members, so it marks its implementers and nothing more.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts
{
    public interface IRptCategorySummary
    {
    }
}
