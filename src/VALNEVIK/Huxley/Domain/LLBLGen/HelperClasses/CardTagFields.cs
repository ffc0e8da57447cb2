/*
 * Field descriptors for CardTag: an int CardId and a string Tag, each rebuilt on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CardTagFields
    {
        public static EntityField2 CardId => new EntityField2("CardId", "CardTag", typeof(int));
        public static EntityField2 Tag => new EntityField2("Tag", "CardTag", typeof(string));
    }
}
