/*
 * Supplies LLBLGen field descriptors for SaleQuoteLine, linked to its quote through SaleQuoteId.
 * The enums import provides SaleQuoteLineTypes for the Type field.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class SaleQuoteLineFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "SaleQuoteLine", typeof(int));
        public static EntityField2 SaleQuoteId => new EntityField2("SaleQuoteId", "SaleQuoteLine", typeof(int));
        public static EntityField2 ItemId => new EntityField2("ItemId", "SaleQuoteLine", typeof(int));
        /// <summary>
        /// UnitCount, Amount and TaxAmount are independent decimal columns. No relation among them
        /// is enforced here.
        /// </summary>
        public static EntityField2 UnitCount => new EntityField2("UnitCount", "SaleQuoteLine", typeof(decimal));
        public static EntityField2 Amount => new EntityField2("Amount", "SaleQuoteLine", typeof(decimal));
        public static EntityField2 Description => new EntityField2("Description", "SaleQuoteLine", typeof(string));
        public static EntityField2 LocationId => new EntityField2("LocationId", "SaleQuoteLine", typeof(int));
        /// <summary>
        /// Type uses the SaleQuoteLineTypes enum, not SaleOrderLineTypes, so quote and order line
        /// filters need values of their own enum.
        /// </summary>
        public static EntityField2 Type => new EntityField2("Type", "SaleQuoteLine", typeof(SaleQuoteLineTypes));
        /// <summary>
        /// TaxCodeId is an int link to a tax code, while TaxAmount is stored on the line itself.
        /// </summary>
        public static EntityField2 TaxCodeId => new EntityField2("TaxCodeId", "SaleQuoteLine", typeof(int));
        public static EntityField2 TaxAmount => new EntityField2("TaxAmount", "SaleQuoteLine", typeof(decimal));
    }
}
