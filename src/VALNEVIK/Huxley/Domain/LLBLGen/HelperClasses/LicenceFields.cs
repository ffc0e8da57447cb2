/*
 * Supplies an int-typed LLBLGen field descriptor for the Licence entity's ComplianceRegion.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class LicenceFields
    {
        public static EntityField2 ComplianceRegion => new EntityField2("ComplianceRegion", "Licence", typeof(int));
    }
}
