/*
 * Two int field descriptors, CardId and CustomListValueId, for the CardCustomListValue entity,
 * each created fresh on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CardCustomListValueFields
    {
        public static EntityField2 CardId => new EntityField2("CardId", "CardCustomListValue", typeof(int));
        public static EntityField2 CustomListValueId => new EntityField2("CustomListValueId", "CardCustomListValue", typeof(int));
    }
}
