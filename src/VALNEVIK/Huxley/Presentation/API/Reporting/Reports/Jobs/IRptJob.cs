/*
 * A report job that exposes only an integer Id, as RptAccountTransactionsAccrual.Job.
 */
namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs
{
    public interface IRptJob
    {
        int Id { get; }
    }
}
