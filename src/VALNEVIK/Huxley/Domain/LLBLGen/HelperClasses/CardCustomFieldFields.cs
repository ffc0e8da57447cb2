/*
 * Descriptors for CardCustomField: an int CardId and an int FieldIndex alongside a string Value,
 * with each read building a new EntityField2.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CardCustomFieldFields
    {
        public static EntityField2 CardId => new EntityField2("CardId", "CardCustomField", typeof(int));
        public static EntityField2 FieldIndex => new EntityField2("FieldIndex", "CardCustomField", typeof(int));
        public static EntityField2 Value => new EntityField2("Value", "CardCustomField", typeof(string));
    }
}
