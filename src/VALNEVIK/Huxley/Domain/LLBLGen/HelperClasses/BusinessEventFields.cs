/*
 * Field descriptors for the BusinessEvent entity, for any query that needs to name one of its
 * fields. Each property creates a new EntityField2 from the field name, the entity name
 * "BusinessEvent" and the field's .NET type, so two reads never share one object. The types come
 * from the built-in types, from System (DateTime and Guid) and from the API enums.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class BusinessEventFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "BusinessEvent", typeof(int));
        /// <summary>
        /// Declared with the BusinessEventOfType enum rather than int.
        /// </summary>
        public static EntityField2 Type => new EntityField2("Type", "BusinessEvent", typeof(BusinessEventOfType));
        public static EntityField2 CardId => new EntityField2("CardId", "BusinessEvent", typeof(int));
        public static EntityField2 AccountId => new EntityField2("AccountId", "BusinessEvent", typeof(int));
        /// <summary>
        /// DateOccurred and PromisedDate are the only two DateTime fields in this set.
        /// </summary>
        public static EntityField2 DateOccurred => new EntityField2("DateOccurred", "BusinessEvent", typeof(DateTime));
        public static EntityField2 Description => new EntityField2("Description", "BusinessEvent", typeof(string));
        public static EntityField2 Memo => new EntityField2("Memo", "BusinessEvent", typeof(string));
        public static EntityField2 ReferenceForCard => new EntityField2("ReferenceForCard", "BusinessEvent", typeof(string));
        /// <summary>
        /// CachedAmount and CachedTaxAmount have Foreign counterparts further down, all decimal;
        /// ForeignCurrencyId is the int field alongside them.
        /// </summary>
        public static EntityField2 CachedAmount => new EntityField2("CachedAmount", "BusinessEvent", typeof(decimal));
        public static EntityField2 CachedTaxAmount => new EntityField2("CachedTaxAmount", "BusinessEvent", typeof(decimal));
        /// <summary>
        /// IsHistorical, IsSystem and DisplayPayee are the only bool fields here.
        /// </summary>
        public static EntityField2 IsHistorical => new EntityField2("IsHistorical", "BusinessEvent", typeof(bool));
        public static EntityField2 IsSystem => new EntityField2("IsSystem", "BusinessEvent", typeof(bool));
        public static EntityField2 Address => new EntityField2("Address", "BusinessEvent", typeof(string));
        public static EntityField2 DisplayPayee => new EntityField2("DisplayPayee", "BusinessEvent", typeof(bool));
        public static EntityField2 AppliedAmount => new EntityField2("AppliedAmount", "BusinessEvent", typeof(decimal));
        public static EntityField2 AllocatedAmount => new EntityField2("AllocatedAmount", "BusinessEvent", typeof(decimal));
        public static EntityField2 CachedAmountForeign => new EntityField2("CachedAmountForeign", "BusinessEvent", typeof(decimal));
        public static EntityField2 CachedTaxAmountForeign => new EntityField2("CachedTaxAmountForeign", "BusinessEvent", typeof(decimal));
        public static EntityField2 AppliedAmountForeign => new EntityField2("AppliedAmountForeign", "BusinessEvent", typeof(decimal));
        public static EntityField2 AllocatedAmountForeign => new EntityField2("AllocatedAmountForeign", "BusinessEvent", typeof(decimal));
        public static EntityField2 ForeignCurrencyId => new EntityField2("ForeignCurrencyId", "BusinessEvent", typeof(int));
        /// <summary>
        /// Uses the same TermsPaymentType enum as CardFields.TermsPaymentType, and
        /// NumberOfDaysForBalanceDue below has the same name and type as its Card counterpart.
        /// </summary>
        public static EntityField2 TermsPaymentType => new EntityField2("TermsPaymentType", "BusinessEvent", typeof(TermsPaymentType));
        public static EntityField2 NumberOfDaysForBalanceDue => new EntityField2("NumberOfDaysForBalanceDue", "BusinessEvent", typeof(int));
        public static EntityField2 SalesPersonId => new EntityField2("SalesPersonId", "BusinessEvent", typeof(int));
        /// <summary>
        /// DocumentType is a plain int here, while Type above uses an enum.
        /// </summary>
        public static EntityField2 DocumentType => new EntityField2("DocumentType", "BusinessEvent", typeof(int));
        public static EntityField2 PromisedDate => new EntityField2("PromisedDate", "BusinessEvent", typeof(DateTime));
        /// <summary>
        /// Uid is the only Guid-typed field in this set.
        /// </summary>
        public static EntityField2 Uid => new EntityField2("Uid", "BusinessEvent", typeof(Guid));
        public static EntityField2 Comment => new EntityField2("Comment", "BusinessEvent", typeof(string));
        public static EntityField2 CategoryId => new EntityField2("CategoryId", "BusinessEvent", typeof(int));
        public static EntityField2 PurchaseOrderId => new EntityField2("PurchaseOrderId", "BusinessEvent", typeof(int));
        public static EntityField2 PurchaseOrigin => new EntityField2("PurchaseOrigin", "BusinessEvent", typeof(int));
        public static EntityField2 ShippingMethodId => new EntityField2("ShippingMethodId", "BusinessEvent", typeof(int));
        /// <summary>
        /// Every field here ending in Id is typed int, such as CardId, SalesPersonId, CategoryId
        /// and TermsId.
        /// </summary>
        public static EntityField2 TermsId => new EntityField2("TermsId", "BusinessEvent", typeof(int));
    }
}
