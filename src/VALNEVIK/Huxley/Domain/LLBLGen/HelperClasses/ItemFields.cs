/*
 * Supplies LLBLGen field descriptors for the Item entity, covering identity, text, stock quantity
 * and value, status flags and account links. Each access builds a new EntityField2, so no instance
 * is shared between queries.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class ItemFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Item", typeof(int));
        public static EntityField2 ItemNumber => new EntityField2("ItemNumber", "Item", typeof(string));
        public static EntityField2 ItemName => new EntityField2("ItemName", "Item", typeof(string));
        public static EntityField2 ItemDescription => new EntityField2("ItemDescription", "Item", typeof(string));
        public static EntityField2 QuantityOnHand => new EntityField2("QuantityOnHand", "Item", typeof(decimal));
        public static EntityField2 ValueOnHand => new EntityField2("ValueOnHand", "Item", typeof(decimal));
        /// <summary>
        /// IsActive and IsInactive are declared as two separate bool fields. Nothing in this class
        /// relates one to the other, so a filter must name the one it intends.
        /// </summary>
        public static EntityField2 IsActive => new EntityField2("IsActive", "Item", typeof(bool));
        /// <summary>
        /// The four account links are plain int fields. Joining them to an account entity needs a
        /// relation built on these fields.
        /// </summary>
        public static EntityField2 IncomeAccountId => new EntityField2("IncomeAccountId", "Item", typeof(int));
        public static EntityField2 AssetAccountId => new EntityField2("AssetAccountId", "Item", typeof(int));
        public static EntityField2 CostOfSalesAccountId => new EntityField2("CostOfSalesAccountId", "Item", typeof(int));
        public static EntityField2 ExpenseAccountId => new EntityField2("ExpenseAccountId", "Item", typeof(int));
        public static EntityField2 IsInactive => new EntityField2("IsInactive", "Item", typeof(bool));
    }
}
