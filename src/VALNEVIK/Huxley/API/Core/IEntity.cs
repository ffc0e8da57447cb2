namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// A report row with an id.
    /// </summary>
    public interface IEntity
    {
        int Id { get; }
    }
}
