/*
 * Field descriptors for TaxTransactionComponent, each rebuilt on every read. BusinessEventLineId
 * and TaxCodeId are the integer keys that tie a component to a line and to a tax code.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class TaxTransactionComponentFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "TaxTransactionComponent", typeof(int));
        public static EntityField2 BusinessEventLineId => new EntityField2("BusinessEventLineId", "TaxTransactionComponent", typeof(int));
        public static EntityField2 TaxCodeId => new EntityField2("TaxCodeId", "TaxTransactionComponent", typeof(int));
        /// <summary>
        /// Declared with the enum type TaxTransactionComponentType rather than an integer, while
        /// Amount and AmountForeign are decimal.
        /// </summary>
        public static EntityField2 Type => new EntityField2("Type", "TaxTransactionComponent", typeof(TaxTransactionComponentType));
        public static EntityField2 Amount => new EntityField2("Amount", "TaxTransactionComponent", typeof(decimal));
        public static EntityField2 AmountForeign => new EntityField2("AmountForeign", "TaxTransactionComponent", typeof(decimal));
    }
}
