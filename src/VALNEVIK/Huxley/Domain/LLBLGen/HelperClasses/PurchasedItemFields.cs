/*
 * Supplies LLBLGen field descriptors for the PurchasedItem entity. Buying-unit data, costs and
 * reorder settings are stored as decimals, while SupplierId and BuyTaxCodeId are int links.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class PurchasedItemFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "PurchasedItem", typeof(int));
        public static EntityField2 SupplierId => new EntityField2("SupplierId", "PurchasedItem", typeof(int));
        public static EntityField2 LastPurchasedPrice => new EntityField2("LastPurchasedPrice", "PurchasedItem", typeof(decimal));
        /// <summary>
        /// NumberItemsPerBuyingUnit is decimal, so fractional ratios are representable. A
        /// conversion dividing by it must handle zero.
        /// </summary>
        public static EntityField2 NumberItemsPerBuyingUnit => new EntityField2("NumberItemsPerBuyingUnit", "PurchasedItem", typeof(decimal));
        public static EntityField2 BuyingUnitOfMeasure => new EntityField2("BuyingUnitOfMeasure", "PurchasedItem", typeof(string));
        public static EntityField2 StandardCost => new EntityField2("StandardCost", "PurchasedItem", typeof(decimal));
        public static EntityField2 BuyTaxCodeId => new EntityField2("BuyTaxCodeId", "PurchasedItem", typeof(int));
        public static EntityField2 ReorderQuantity => new EntityField2("ReorderQuantity", "PurchasedItem", typeof(decimal));
        /// <summary>
        /// ReorderQuantity and RestockingLevel are separate decimal fields, so a query comparing
        /// stock with RestockingLevel has to join these rows to a quantity source.
        /// </summary>
        public static EntityField2 RestockingLevel => new EntityField2("RestockingLevel", "PurchasedItem", typeof(decimal));
    }
}
