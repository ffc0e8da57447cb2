/*
 * Supplies int-typed LLBLGen field descriptors for InventoryCustomListValue, whose two id columns
 * can be joined to item and list-value records.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class InventoryCustomListValueFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "InventoryCustomListValue", typeof(int));
        public static EntityField2 CustomListValueId => new EntityField2("CustomListValueId", "InventoryCustomListValue", typeof(int));
    }
}
