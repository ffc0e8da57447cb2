/*
 * Supplies LLBLGen field descriptors for the SaleQuote entity. The field names and types match
 * SaleOrderFields, so code that filters by name works against either entity once the entity name
 * changes. Amounts come in local and Foreign pairs, tied to ForeignCurrencyId.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class SaleQuoteFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "SaleQuote", typeof(int));
        /// <summary>
        /// DocumentType is a plain int, so predicates compare it with integer values.
        /// </summary>
        public static EntityField2 DocumentType => new EntityField2("DocumentType", "SaleQuote", typeof(int));
        public static EntityField2 CardId => new EntityField2("CardId", "SaleQuote", typeof(int));
        public static EntityField2 SalesPersonId => new EntityField2("SalesPersonId", "SaleQuote", typeof(int));
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "SaleQuote", typeof(DateTime));
        public static EntityField2 Description => new EntityField2("Description", "SaleQuote", typeof(string));
        public static EntityField2 ReferenceForCard => new EntityField2("ReferenceForCard", "SaleQuote", typeof(string));
        public static EntityField2 PromisedDate => new EntityField2("PromisedDate", "SaleQuote", typeof(DateTime));
        /// <summary>
        /// Each amount column has a Foreign twin, for example AppliedAmount and
        /// AppliedAmountForeign. No conversion between them is defined here.
        /// </summary>
        public static EntityField2 CachedAmount => new EntityField2("CachedAmount", "SaleQuote", typeof(decimal));
        public static EntityField2 CachedTaxAmount => new EntityField2("CachedTaxAmount", "SaleQuote", typeof(decimal));
        public static EntityField2 AppliedAmount => new EntityField2("AppliedAmount", "SaleQuote", typeof(decimal));
        public static EntityField2 AllocatedAmount => new EntityField2("AllocatedAmount", "SaleQuote", typeof(decimal));
        public static EntityField2 CachedAmountForeign => new EntityField2("CachedAmountForeign", "SaleQuote", typeof(decimal));
        public static EntityField2 CachedTaxAmountForeign => new EntityField2("CachedTaxAmountForeign", "SaleQuote", typeof(decimal));
        public static EntityField2 AppliedAmountForeign => new EntityField2("AppliedAmountForeign", "SaleQuote", typeof(decimal));
        public static EntityField2 AllocatedAmountForeign => new EntityField2("AllocatedAmountForeign", "SaleQuote", typeof(decimal));
        /// <summary>
        /// ForeignCurrencyId is an int that can be joined to CurrencyFields.RecordId to find the
        /// currency.
        /// </summary>
        public static EntityField2 ForeignCurrencyId => new EntityField2("ForeignCurrencyId", "SaleQuote", typeof(int));
        /// <summary>
        /// This field is typed as the TermsPaymentType enum, which is shared with the order
        /// descriptors.
        /// </summary>
        public static EntityField2 TermsPaymentType => new EntityField2("TermsPaymentType", "SaleQuote", typeof(TermsPaymentType));
        public static EntityField2 NumberOfDaysForBalanceDue => new EntityField2("NumberOfDaysForBalanceDue", "SaleQuote", typeof(int));
        /// <summary>
        /// Uid is typed as Guid and is separate from the int RecordId, so filters on it must pass
        /// Guid values.
        /// </summary>
        public static EntityField2 Uid => new EntityField2("Uid", "SaleQuote", typeof(Guid));
    }
}
