/*
 * Field descriptors for the TaxCode entity, each made anew on every read by pairing a field name
 * with the entity name and a CLR type.
 */
using VALNEVIK.Huxley.API.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class TaxCodeFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "TaxCode", typeof(int));
        public static EntityField2 Code => new EntityField2("Code", "TaxCode", typeof(string));
        public static EntityField2 Description => new EntityField2("Description", "TaxCode", typeof(string));
        /// <summary>
        /// Rate is typed double, while the amounts in TaxTransactionComponentFields are decimal.
        /// </summary>
        public static EntityField2 Rate => new EntityField2("Rate", "TaxCode", typeof(double));
        public static EntityField2 TaxCodeType => new EntityField2("TaxCodeType", "TaxCode", typeof(short));
    }
}
