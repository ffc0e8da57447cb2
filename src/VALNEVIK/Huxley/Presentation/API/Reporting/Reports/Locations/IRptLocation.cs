namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Locations
{
    /// <summary>
    /// A location that stock is kept at.
    /// </summary>
    public interface IRptLocation
    {
        int Id { get; }
        string Identifier { get; }
        string Name { get; }
    }
}
