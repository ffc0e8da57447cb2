/*
 * Builds LLBLGen field descriptors for the CompanyDefaultAccount entity. Each property returns a
 * new int-typed EntityField2 that callers can use in query filters or sort clauses.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CompanyDefaultAccountFields
    {
        public static EntityField2 AccountIndex => new EntityField2("AccountIndex", "CompanyDefaultAccount", typeof(int));
        public static EntityField2 AccountRecordId => new EntityField2("AccountRecordId", "CompanyDefaultAccount", typeof(int));
    }
}
