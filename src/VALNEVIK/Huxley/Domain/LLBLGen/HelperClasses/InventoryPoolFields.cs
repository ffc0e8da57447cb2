/*
 * Supplies LLBLGen field descriptors for the InventoryPool entity. An int ItemId and LocationId
 * let a query group quantities and costs per item and location.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class InventoryPoolFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "InventoryPool", typeof(int));
        public static EntityField2 Quantity => new EntityField2("Quantity", "InventoryPool", typeof(decimal));
        /// <summary>
        /// This field is declared as the InventoryPoolType enum, so filters should compare it with
        /// members of that enum.
        /// </summary>
        public static EntityField2 Type => new EntityField2("Type", "InventoryPool", typeof(InventoryPoolType));
        public static EntityField2 ActualCost => new EntityField2("ActualCost", "InventoryPool", typeof(decimal));
        public static EntityField2 LocationId => new EntityField2("LocationId", "InventoryPool", typeof(int));
    }
}
