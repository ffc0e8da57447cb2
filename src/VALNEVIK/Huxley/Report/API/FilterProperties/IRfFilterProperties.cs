namespace VALNEVIK.Huxley.Report.API.FilterProperties
{
    /// <summary>
    /// The filter values that a report's caller sends.
    /// </summary>
    public interface IRfFilterProperties
    {
    }
}
