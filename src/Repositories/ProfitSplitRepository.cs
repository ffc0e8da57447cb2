namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// This class declares no members and holds no state.
    /// </summary>
    public class ProfitSplitRepository
    {
    }
}
