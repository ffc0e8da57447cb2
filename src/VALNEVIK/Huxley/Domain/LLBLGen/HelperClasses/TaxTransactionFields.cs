/*
 * Descriptors for the integer key and tax code id of TaxTransaction, and TaxTransactionRelations
 * joins on RecordId.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class TaxTransactionFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "TaxTransaction", typeof(int));
        public static EntityField2 TaxCodeId => new EntityField2("TaxCodeId", "TaxTransaction", typeof(int));
    }
}
