namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An amount in the local currency, with its foreign-currency value where it has one.
    /// </summary>
    public interface IAmount
    {
        decimal ValueInLocalCurrency { get; }
    }
}
