/*
 * Supplies LLBLGen field descriptors for SaleOrderLine, linked to its order through SaleOrderId.
 * The enums import provides SaleOrderLineTypes for the Type field.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class SaleOrderLineFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "SaleOrderLine", typeof(int));
        public static EntityField2 SaleOrderId => new EntityField2("SaleOrderId", "SaleOrderLine", typeof(int));
        public static EntityField2 ItemId => new EntityField2("ItemId", "SaleOrderLine", typeof(int));
        /// <summary>
        /// UnitCount, Amount and TaxAmount are separate decimal columns. Nothing here derives
        /// Amount from UnitCount.
        /// </summary>
        public static EntityField2 UnitCount => new EntityField2("UnitCount", "SaleOrderLine", typeof(decimal));
        public static EntityField2 Amount => new EntityField2("Amount", "SaleOrderLine", typeof(decimal));
        public static EntityField2 Description => new EntityField2("Description", "SaleOrderLine", typeof(string));
        public static EntityField2 LocationId => new EntityField2("LocationId", "SaleOrderLine", typeof(int));
        /// <summary>
        /// Type is declared as SaleOrderLineTypes, while SaleQuoteLineFields uses
        /// SaleQuoteLineTypes, so values cannot be swapped between the two without conversion.
        /// </summary>
        public static EntityField2 Type => new EntityField2("Type", "SaleOrderLine", typeof(SaleOrderLineTypes));
        /// <summary>
        /// TaxCodeId is an int link, and TaxAmount is stored directly on the line rather than
        /// reached through a tax transaction as in the purchase lines.
        /// </summary>
        public static EntityField2 TaxCodeId => new EntityField2("TaxCodeId", "SaleOrderLine", typeof(int));
        public static EntityField2 TaxAmount => new EntityField2("TaxAmount", "SaleOrderLine", typeof(decimal));
    }
}
