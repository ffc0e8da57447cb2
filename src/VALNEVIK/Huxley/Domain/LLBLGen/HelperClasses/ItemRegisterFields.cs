/*
 * Supplies LLBLGen field descriptors for the ItemRegister entity. Each row is keyed by ItemId plus
 * the int Year and Month fields and carries decimal sales and purchase figures.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class ItemRegisterFields
    {
        public static EntityField2 ItemId => new EntityField2("ItemId", "ItemRegister", typeof(int));
        public static EntityField2 Year => new EntityField2("Year", "ItemRegister", typeof(int));
        public static EntityField2 Month => new EntityField2("Month", "ItemRegister", typeof(int));
        /// <summary>
        /// Amounts and units are separate decimal columns. An average such as SoldAmount 150 over
        /// SoldUnits 3 = 50 must be computed by the caller, and the caller must guard against zero
        /// units.
        /// </summary>
        public static EntityField2 SoldAmount => new EntityField2("SoldAmount", "ItemRegister", typeof(decimal));
        public static EntityField2 CostOfSales => new EntityField2("CostOfSales", "ItemRegister", typeof(decimal));
        public static EntityField2 SoldUnits => new EntityField2("SoldUnits", "ItemRegister", typeof(decimal));
        public static EntityField2 PurchaseAmount => new EntityField2("PurchaseAmount", "ItemRegister", typeof(decimal));
        public static EntityField2 PurchaseUnits => new EntityField2("PurchaseUnits", "ItemRegister", typeof(decimal));
    }
}
