/*
 * Supplies field descriptors for ItemCustomField. Value is a string, so numeric values compare as
 * text; for example, "10" sorts before "9".
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class ItemCustomFieldFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "ItemCustomField", typeof(int));
        public static EntityField2 FieldIndex => new EntityField2("FieldIndex", "ItemCustomField", typeof(int));
        public static EntityField2 Value => new EntityField2("Value", "ItemCustomField", typeof(string));
    }
}
