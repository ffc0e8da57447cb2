/*
 * Provides LLBLGen field descriptors for the CustomListValue entity. CustomListRecordId is an int
 * column that can be matched against CustomListFields.RecordId when joining the two entities.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CustomListValueFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "CustomListValue", typeof(int));
        public static EntityField2 CustomListRecordId => new EntityField2("CustomListRecordId", "CustomListValue", typeof(int));
        public static EntityField2 Value => new EntityField2("Value", "CustomListValue", typeof(string));
    }
}
