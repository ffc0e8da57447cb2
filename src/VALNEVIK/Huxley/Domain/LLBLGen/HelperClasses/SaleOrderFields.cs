/*
 * Supplies LLBLGen field descriptors for the SaleOrder entity. The System import covers the
 * DateTime and Guid fields, and the enums import covers TermsPaymentType. Local-currency amounts
 * and their Foreign counterparts are separate decimal columns alongside a ForeignCurrencyId link.
 * SaleQuoteFields declares the same field set for SaleQuote.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class SaleOrderFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "SaleOrder", typeof(int));
        /// <summary>
        /// DocumentType is a plain int here, so predicates compare it with integer values.
        /// </summary>
        public static EntityField2 DocumentType => new EntityField2("DocumentType", "SaleOrder", typeof(int));
        public static EntityField2 CardId => new EntityField2("CardId", "SaleOrder", typeof(int));
        public static EntityField2 SalesPersonId => new EntityField2("SalesPersonId", "SaleOrder", typeof(int));
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "SaleOrder", typeof(DateTime));
        public static EntityField2 Description => new EntityField2("Description", "SaleOrder", typeof(string));
        public static EntityField2 ReferenceForCard => new EntityField2("ReferenceForCard", "SaleOrder", typeof(string));
        public static EntityField2 PromisedDate => new EntityField2("PromisedDate", "SaleOrder", typeof(DateTime));
        /// <summary>
        /// Each amount has a Foreign twin, for example CachedAmount and CachedAmountForeign. This
        /// class holds no conversion between them, so a query must choose which currency's column
        /// it reads.
        /// </summary>
        public static EntityField2 CachedAmount => new EntityField2("CachedAmount", "SaleOrder", typeof(decimal));
        public static EntityField2 CachedTaxAmount => new EntityField2("CachedTaxAmount", "SaleOrder", typeof(decimal));
        public static EntityField2 AppliedAmount => new EntityField2("AppliedAmount", "SaleOrder", typeof(decimal));
        public static EntityField2 AllocatedAmount => new EntityField2("AllocatedAmount", "SaleOrder", typeof(decimal));
        public static EntityField2 CachedAmountForeign => new EntityField2("CachedAmountForeign", "SaleOrder", typeof(decimal));
        public static EntityField2 CachedTaxAmountForeign => new EntityField2("CachedTaxAmountForeign", "SaleOrder", typeof(decimal));
        public static EntityField2 AppliedAmountForeign => new EntityField2("AppliedAmountForeign", "SaleOrder", typeof(decimal));
        public static EntityField2 AllocatedAmountForeign => new EntityField2("AllocatedAmountForeign", "SaleOrder", typeof(decimal));
        /// <summary>
        /// ForeignCurrencyId is an int that can be joined to CurrencyFields.RecordId.
        /// </summary>
        public static EntityField2 ForeignCurrencyId => new EntityField2("ForeignCurrencyId", "SaleOrder", typeof(int));
        public static EntityField2 TermsPaymentType => new EntityField2("TermsPaymentType", "SaleOrder", typeof(TermsPaymentType));
        /// <summary>
        /// NumberOfDaysForBalanceDue is an int day count stored per order.
        /// </summary>
        public static EntityField2 NumberOfDaysForBalanceDue => new EntityField2("NumberOfDaysForBalanceDue", "SaleOrder", typeof(int));
        /// <summary>
        /// Uid is typed as Guid, distinct from the int RecordId, so predicates on it need Guid
        /// values.
        /// </summary>
        public static EntityField2 Uid => new EntityField2("Uid", "SaleOrder", typeof(Guid));
    }
}
