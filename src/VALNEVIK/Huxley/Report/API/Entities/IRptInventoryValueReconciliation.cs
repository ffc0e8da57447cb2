namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One item under its asset account with its values.
    /// </summary>
    public interface IRptInventoryValueReconciliation
    {
    }
}
