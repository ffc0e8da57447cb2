/*
 * Supplies LLBLGen field descriptors for ItemLocation. ItemId and LocationId together with the
 * decimal QuantityOnHand support per-location stock queries.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class ItemLocationFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "ItemLocation", typeof(int));
        public static EntityField2 LocationId => new EntityField2("LocationId", "ItemLocation", typeof(int));
        public static EntityField2 QuantityOnHand => new EntityField2("QuantityOnHand", "ItemLocation", typeof(decimal));
    }
}
