/*
 * Names the two integer columns of the TaxCodeCollectedAccount entity, and each getter builds a
 * new EntityField2 on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class TaxCodeCollectedAccountFields
    {
        public static EntityField2 TaxCodeRecordId => new EntityField2("TaxCodeRecordId", "TaxCodeCollectedAccount", typeof(int));
        public static EntityField2 AccountRecordId => new EntityField2("AccountRecordId", "TaxCodeCollectedAccount", typeof(int));
    }
}
