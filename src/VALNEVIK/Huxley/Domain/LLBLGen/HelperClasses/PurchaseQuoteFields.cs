/*
 * Supplies LLBLGen field descriptors for the PurchaseQuote header. The System import serves its
 * DateTime fields. It carries the same header fields as PurchaseOrderFields, minus Status,
 * AllocatedAmount and TermsPaymentType, so shared filters can be built against either entity by
 * name.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PurchaseQuoteFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PurchaseQuote", typeof(int));
        public static EntityField2 CardId => new EntityField2("CardId", "PurchaseQuote", typeof(int));
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "PurchaseQuote", typeof(DateTime));
        public static EntityField2 Description => new EntityField2("Description", "PurchaseQuote", typeof(string));
        public static EntityField2 ReferenceForCard => new EntityField2("ReferenceForCard", "PurchaseQuote", typeof(string));
        public static EntityField2 CategoryId => new EntityField2("CategoryId", "PurchaseQuote", typeof(int));
        /// <summary>
        /// CachedAmount and CachedTaxAmount are stored decimal columns, not totals computed from
        /// the quote lines by this code.
        /// </summary>
        public static EntityField2 CachedAmount => new EntityField2("CachedAmount", "PurchaseQuote", typeof(decimal));
        public static EntityField2 CachedTaxAmount => new EntityField2("CachedTaxAmount", "PurchaseQuote", typeof(decimal));
        public static EntityField2 PromisedDate => new EntityField2("PromisedDate", "PurchaseQuote", typeof(DateTime));
        public static EntityField2 ShippingMethodId => new EntityField2("ShippingMethodId", "PurchaseQuote", typeof(int));
        public static EntityField2 Memo => new EntityField2("Memo", "PurchaseQuote", typeof(string));
        public static EntityField2 Comment => new EntityField2("Comment", "PurchaseQuote", typeof(string));
        public static EntityField2 Address => new EntityField2("Address", "PurchaseQuote", typeof(string));
        /// <summary>
        /// TermsId is the only terms field declared here. Unlike PurchaseOrderFields, this class
        /// has no TermsPaymentType descriptor.
        /// </summary>
        public static EntityField2 TermsId => new EntityField2("TermsId", "PurchaseQuote", typeof(int));
    }
}
