namespace VALNEVIK.Huxley.API.Core
{
    /// <summary>
    /// An amount in the local currency, with its value in the transaction's currency: the foreign
    /// value when ForeignCurrencyId names one, else the local value.
    /// </summary>
    public interface IAmount
    {
        decimal ValueInLocalCurrency { get; }
        decimal Value { get; }
        int? ForeignCurrencyId { get; }
    }
}
