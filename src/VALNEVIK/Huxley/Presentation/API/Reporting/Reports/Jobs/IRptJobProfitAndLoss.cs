/*
 * Declares no members and is a type tag for job profit and loss rows.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs
{
    public interface IRptJobProfitAndLoss
    {
    }
}
