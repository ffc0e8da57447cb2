/*
 * Supplies LLBLGen field descriptors for the PurchaseOrder header. The System and enums imports
 * serve the DateTime and TermsPaymentType fields. Each property constructs a new EntityField2
 * naming the field, the "PurchaseOrder" entity and its CLR type. Its fields match
 * PurchaseQuoteFields except for the added Status, AllocatedAmount and TermsPaymentType.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PurchaseOrderFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PurchaseOrder", typeof(int));
        public static EntityField2 CardId => new EntityField2("CardId", "PurchaseOrder", typeof(int));
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "PurchaseOrder", typeof(DateTime));
        public static EntityField2 Description => new EntityField2("Description", "PurchaseOrder", typeof(string));
        public static EntityField2 ReferenceForCard => new EntityField2("ReferenceForCard", "PurchaseOrder", typeof(string));
        public static EntityField2 CategoryId => new EntityField2("CategoryId", "PurchaseOrder", typeof(int));
        /// <summary>
        /// CachedAmount and CachedTaxAmount are stored decimal columns. Nothing here recomputes
        /// them from the order's lines.
        /// </summary>
        public static EntityField2 CachedAmount => new EntityField2("CachedAmount", "PurchaseOrder", typeof(decimal));
        public static EntityField2 CachedTaxAmount => new EntityField2("CachedTaxAmount", "PurchaseOrder", typeof(decimal));
        /// <summary>
        /// Status is typed as a plain int, while TermsPaymentType is an enum, so predicates on
        /// Status take integer values.
        /// </summary>
        public static EntityField2 Status => new EntityField2("Status", "PurchaseOrder", typeof(int));
        public static EntityField2 PromisedDate => new EntityField2("PromisedDate", "PurchaseOrder", typeof(DateTime));
        public static EntityField2 ShippingMethodId => new EntityField2("ShippingMethodId", "PurchaseOrder", typeof(int));
        public static EntityField2 Memo => new EntityField2("Memo", "PurchaseOrder", typeof(string));
        public static EntityField2 Comment => new EntityField2("Comment", "PurchaseOrder", typeof(string));
        /// <summary>
        /// Address is a single string field.
        /// </summary>
        public static EntityField2 Address => new EntityField2("Address", "PurchaseOrder", typeof(string));
        public static EntityField2 AllocatedAmount => new EntityField2("AllocatedAmount", "PurchaseOrder", typeof(decimal));
        public static EntityField2 TermsId => new EntityField2("TermsId", "PurchaseOrder", typeof(int));
        /// <summary>
        /// This field is typed as the TermsPaymentType enum, which is shared with the SaleOrder and
        /// SaleQuote descriptors.
        /// </summary>
        public static EntityField2 TermsPaymentType => new EntityField2("TermsPaymentType", "PurchaseOrder", typeof(TermsPaymentType));
    }
}
