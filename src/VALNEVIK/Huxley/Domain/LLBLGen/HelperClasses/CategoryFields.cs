/*
 * Field descriptors for Category. Number is typed string, not int, so it compares as text, where
 * "10" sorts before "9".
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CategoryFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Category", typeof(int));
        public static EntityField2 Number => new EntityField2("Number", "Category", typeof(string));
        public static EntityField2 Name => new EntityField2("Name", "Category", typeof(string));
        public static EntityField2 Description => new EntityField2("Description", "Category", typeof(string));
    }
}
