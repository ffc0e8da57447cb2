/*
 * An immutable amount in local currency that may also hold a foreign value and its currency id;
 * the one-argument constructor leaves both unset.
 */
using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.BusinessLayer.Utilities
{
    [Serializable]
    public class AmountValue : IAmount
    {
        public AmountValue(decimal valueInLocalCurrency)
            : this(valueInLocalCurrency, null, null)
        {
        }

        public AmountValue(decimal valueInLocalCurrency, decimal? valueInForeignCurrency, int? foreignCurrencyId)
        {
            ValueInLocalCurrency = valueInLocalCurrency;
            ValueInForeignCurrency = valueInForeignCurrency;
            ForeignCurrencyId = foreignCurrencyId;
        }

        public decimal ValueInLocalCurrency { get; }
        public decimal? ValueInForeignCurrency { get; }
        public int? ForeignCurrencyId { get; }
        /// <summary>
        /// A currency id with no foreign value reads as 0: new AmountValue(100m, null, 3).Value is
        /// 0, not 100.
        /// </summary>
        public decimal Value => ForeignCurrencyId.HasValue ? ValueInForeignCurrency.GetValueOrDefault() : ValueInLocalCurrency;
    }
}
