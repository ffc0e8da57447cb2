/*
 * Supplies LLBLGen field descriptors for PurchaseOrderLine. Each line points to its order through
 * PurchaseOrderId and may reference a location, item, job and tax transaction by int id.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PurchaseOrderLineFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PurchaseOrderLine", typeof(int));
        public static EntityField2 PurchaseOrderId => new EntityField2("PurchaseOrderId", "PurchaseOrderLine", typeof(int));
        public static EntityField2 LocationId => new EntityField2("LocationId", "PurchaseOrderLine", typeof(int));
        public static EntityField2 ItemId => new EntityField2("ItemId", "PurchaseOrderLine", typeof(int));
        public static EntityField2 Description => new EntityField2("Description", "PurchaseOrderLine", typeof(string));
        /// <summary>
        /// Amount, UnitCount and the unit amounts are separate decimal columns. Nothing here
        /// derives one from another.
        /// </summary>
        public static EntityField2 Amount => new EntityField2("Amount", "PurchaseOrderLine", typeof(decimal));
        public static EntityField2 UnitCount => new EntityField2("UnitCount", "PurchaseOrderLine", typeof(decimal));
        public static EntityField2 UnitAmount => new EntityField2("UnitAmount", "PurchaseOrderLine", typeof(decimal));
        /// <summary>
        /// UnitAmountInclusive is a separate column from UnitAmount, so a query must pick the one
        /// it wants to compare.
        /// </summary>
        public static EntityField2 UnitAmountInclusive => new EntityField2("UnitAmountInclusive", "PurchaseOrderLine", typeof(decimal));
        public static EntityField2 PercentDiscount => new EntityField2("PercentDiscount", "PurchaseOrderLine", typeof(decimal));
        public static EntityField2 JobId => new EntityField2("JobId", "PurchaseOrderLine", typeof(int));
        /// <summary>
        /// TaxTransactionId is an int link. Tax detail is reached by joining on it.
        /// </summary>
        public static EntityField2 TaxTransactionId => new EntityField2("TaxTransactionId", "PurchaseOrderLine", typeof(int));
    }
}
