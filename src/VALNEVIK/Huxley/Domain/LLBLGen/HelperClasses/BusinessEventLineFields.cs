/*
 * Field descriptors for BusinessEventLine, each built fresh from a field name, the entity name and
 * a .NET type. BusinessEventId is an int, the same type as BusinessEventFields.RecordId, and Type
 * uses the BusinessEventLineTypes enum.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class BusinessEventLineFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "BusinessEventLine", typeof(int));
        public static EntityField2 BusinessEventId => new EntityField2("BusinessEventId", "BusinessEventLine", typeof(int));
        public static EntityField2 Type => new EntityField2("Type", "BusinessEventLine", typeof(BusinessEventLineTypes));
        /// <summary>
        /// Amount has a Foreign twin below, as does UnitAmountInclusive; UnitAmount has none.
        /// </summary>
        public static EntityField2 Amount => new EntityField2("Amount", "BusinessEventLine", typeof(decimal));
        public static EntityField2 AmountForeign => new EntityField2("AmountForeign", "BusinessEventLine", typeof(decimal));
        public static EntityField2 AppliedEventId => new EntityField2("AppliedEventId", "BusinessEventLine", typeof(int));
        public static EntityField2 ItemId => new EntityField2("ItemId", "BusinessEventLine", typeof(int));
        public static EntityField2 AccountId => new EntityField2("AccountId", "BusinessEventLine", typeof(int));
        /// <summary>
        /// UnitCount, UnitCost and the unit amount fields are decimal, so a value such as 2.5 units
        /// keeps its fraction exactly.
        /// </summary>
        public static EntityField2 UnitCount => new EntityField2("UnitCount", "BusinessEventLine", typeof(decimal));
        public static EntityField2 UnitCost => new EntityField2("UnitCost", "BusinessEventLine", typeof(decimal));
        public static EntityField2 Description => new EntityField2("Description", "BusinessEventLine", typeof(string));
        public static EntityField2 LocationId => new EntityField2("LocationId", "BusinessEventLine", typeof(int));
        public static EntityField2 UnitAmount => new EntityField2("UnitAmount", "BusinessEventLine", typeof(decimal));
        public static EntityField2 UnitAmountInclusive => new EntityField2("UnitAmountInclusive", "BusinessEventLine", typeof(decimal));
        public static EntityField2 UnitAmountInclusiveForeign => new EntityField2("UnitAmountInclusiveForeign", "BusinessEventLine", typeof(decimal));
        /// <summary>
        /// PercentDiscount is decimal here, while CardFields stores its discounts as double.
        /// </summary>
        public static EntityField2 PercentDiscount => new EntityField2("PercentDiscount", "BusinessEventLine", typeof(decimal));
        /// <summary>
        /// TaxCodeId, JobId, PurchaseOrderId and every other id field in this set are typed int.
        /// </summary>
        public static EntityField2 TaxCodeId => new EntityField2("TaxCodeId", "BusinessEventLine", typeof(int));
        public static EntityField2 PurchaseOrderId => new EntityField2("PurchaseOrderId", "BusinessEventLine", typeof(int));
        public static EntityField2 JobId => new EntityField2("JobId", "BusinessEventLine", typeof(int));
        public static EntityField2 PurchaseOrderItemLineId => new EntityField2("PurchaseOrderItemLineId", "BusinessEventLine", typeof(int));
        public static EntityField2 TaxTransactionId => new EntityField2("TaxTransactionId", "BusinessEventLine", typeof(int));
    }
}
