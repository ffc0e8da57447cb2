namespace VALNEVIK.Huxley.API.Entities
{
    /// <summary>
    /// The kind of account within its type; the reports give it as the company file holds it.
    /// </summary>
    public enum SubAccountType
    {
    }
}
