/*
 * Supplies LLBLGen field descriptors for the SoldItem entity. Selling-unit, price and tax-code
 * fields are typed so predicates bind decimal, string and int values.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class SoldItemFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "SoldItem", typeof(int));
        /// <summary>
        /// NumberItemsPerSellingUnit is decimal. Any unit conversion dividing by it has to handle
        /// zero.
        /// </summary>
        public static EntityField2 NumberItemsPerSellingUnit => new EntityField2("NumberItemsPerSellingUnit", "SoldItem", typeof(decimal));
        public static EntityField2 SellingUnitOfMeasure => new EntityField2("SellingUnitOfMeasure", "SoldItem", typeof(string));
        public static EntityField2 BaseSellingPrice => new EntityField2("BaseSellingPrice", "SoldItem", typeof(decimal));
        /// <summary>
        /// SellTaxCodeId is an int link to a tax code.
        /// </summary>
        public static EntityField2 SellTaxCodeId => new EntityField2("SellTaxCodeId", "SoldItem", typeof(int));
    }
}
