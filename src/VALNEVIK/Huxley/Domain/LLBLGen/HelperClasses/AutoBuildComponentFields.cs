/*
 * Field descriptors for AutoBuildComponent: ItemId and ComponentItemId are both ints on the same
 * entity, and Quantity is decimal; each read builds a new EntityField2.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class AutoBuildComponentFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "AutoBuildComponent", typeof(int));
        public static EntityField2 ComponentItemId => new EntityField2("ComponentItemId", "AutoBuildComponent", typeof(int));
        public static EntityField2 Quantity => new EntityField2("Quantity", "AutoBuildComponent", typeof(decimal));
    }
}
