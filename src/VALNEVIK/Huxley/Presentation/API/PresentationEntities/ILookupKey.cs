namespace VALNEVIK.Huxley.Presentation.API.PresentationEntities
{
    /// <summary>
    /// A report row numbered in its report.
    /// </summary>
    public interface ILookupKey
    {
        int Id { get; }
    }
}
