/*
 * Supplies an int-typed LLBLGen descriptor for NzgstreturnOption's ReportingFrequency field.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class NzgstreturnOptionFields
    {
        public static EntityField2 ReportingFrequency => new EntityField2("ReportingFrequency", "NzgstreturnOption", typeof(int));
    }
}
