/*
 * Supplies int-typed LLBLGen field descriptors for PayrollCategory. PayrollCategoryType is a plain
 * int here, not an enum.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PayrollCategoryFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PayrollCategory", typeof(int));
        public static EntityField2 PayrollCategoryType => new EntityField2("PayrollCategoryType", "PayrollCategory", typeof(int));
    }
}
