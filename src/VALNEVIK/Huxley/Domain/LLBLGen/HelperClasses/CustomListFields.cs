/*
 * Supplies LLBLGen field descriptors for the CustomList entity. Each property pairs a field name
 * with the entity name "CustomList" and a CLR type, which the query layer uses to bind values.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CustomListFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "CustomList", typeof(int));
        /// <summary>
        /// This field is typed as the CustomListType enum rather than int, so predicates should
        /// pass enum members.
        /// </summary>
        public static EntityField2 ListType => new EntityField2("ListType", "CustomList", typeof(CustomListType));
        public static EntityField2 ListIndex => new EntityField2("ListIndex", "CustomList", typeof(int));
        public static EntityField2 Label => new EntityField2("Label", "CustomList", typeof(string));
    }
}
