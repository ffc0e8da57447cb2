using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [Serializable]
    public class AmountValue : IAmount
    {
        public AmountValue(decimal valueInLocalCurrency, decimal? valueInForeignCurrency, int? currencyId)
        {
            ValueInLocalCurrency = valueInLocalCurrency;
            ValueInForeignCurrency = valueInForeignCurrency;
            CurrencyId = currencyId;
        }

        public decimal ValueInLocalCurrency { get; }
        public decimal? ValueInForeignCurrency { get; }
        public int? CurrencyId { get; }
    }
}
