/*
 * Descriptor for the integer key of Term, which TermRelations joins on.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class TermFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Term", typeof(int));
    }
}
