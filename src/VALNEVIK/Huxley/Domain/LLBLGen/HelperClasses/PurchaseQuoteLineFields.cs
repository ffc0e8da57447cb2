/*
 * Supplies LLBLGen field descriptors for PurchaseQuoteLine, linked to its quote through
 * PurchaseQuoteId. These mirror PurchaseOrderLineFields except that no LocationId is declared.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PurchaseQuoteLineFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PurchaseQuoteLine", typeof(int));
        public static EntityField2 PurchaseQuoteId => new EntityField2("PurchaseQuoteId", "PurchaseQuoteLine", typeof(int));
        public static EntityField2 ItemId => new EntityField2("ItemId", "PurchaseQuoteLine", typeof(int));
        public static EntityField2 Description => new EntityField2("Description", "PurchaseQuoteLine", typeof(string));
        /// <summary>
        /// Amount, UnitCount, UnitAmount and UnitAmountInclusive are independent decimal columns.
        /// Any check that they agree must be written by the caller.
        /// </summary>
        public static EntityField2 Amount => new EntityField2("Amount", "PurchaseQuoteLine", typeof(decimal));
        public static EntityField2 UnitCount => new EntityField2("UnitCount", "PurchaseQuoteLine", typeof(decimal));
        public static EntityField2 UnitAmount => new EntityField2("UnitAmount", "PurchaseQuoteLine", typeof(decimal));
        public static EntityField2 UnitAmountInclusive => new EntityField2("UnitAmountInclusive", "PurchaseQuoteLine", typeof(decimal));
        public static EntityField2 PercentDiscount => new EntityField2("PercentDiscount", "PurchaseQuoteLine", typeof(decimal));
        public static EntityField2 JobId => new EntityField2("JobId", "PurchaseQuoteLine", typeof(int));
        /// <summary>
        /// JobId and TaxTransactionId are int links used for joins to job and tax records.
        /// </summary>
        public static EntityField2 TaxTransactionId => new EntityField2("TaxTransactionId", "PurchaseQuoteLine", typeof(int));
    }
}
