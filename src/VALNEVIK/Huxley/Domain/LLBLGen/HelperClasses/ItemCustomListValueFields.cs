using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class ItemCustomListValueFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "ItemCustomListValue", typeof(int));
        public static EntityField2 CustomListValueId => new EntityField2("CustomListValueId", "ItemCustomListValue", typeof(int));
    }
}
