/*
 * Names the two integer columns of the TaxCodePaidAccount entity, and each getter builds a fresh
 * EntityField2 on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class TaxCodePaidAccountFields
    {
        public static EntityField2 TaxCodeRecordId => new EntityField2("TaxCodeRecordId", "TaxCodePaidAccount", typeof(int));
        public static EntityField2 AccountRecordId => new EntityField2("AccountRecordId", "TaxCodePaidAccount", typeof(int));
    }
}
