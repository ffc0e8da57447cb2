/*
 * Provides LLBLGen field descriptors for the InventoriedItem entity. Every property returns a
 * fresh EntityField2 carrying the field name, the entity name and a CLR type for building
 * predicates, sorts or projections.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class InventoriedItemFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "InventoriedItem", typeof(int));
        public static EntityField2 LastPrice => new EntityField2("LastPrice", "InventoriedItem", typeof(decimal));
        /// <summary>
        /// This field, like the other price and quantity fields here, is typed as decimal, so
        /// comparison values should be decimals.
        /// </summary>
        public static EntityField2 CurrentValueOnHandForPurchases => new EntityField2("CurrentValueOnHandForPurchases", "InventoriedItem", typeof(decimal));
        public static EntityField2 ItemId => new EntityField2("ItemId", "InventoriedItem", typeof(int));
        public static EntityField2 AutoBuildQuantity => new EntityField2("AutoBuildQuantity", "InventoriedItem", typeof(decimal));
    }
}
