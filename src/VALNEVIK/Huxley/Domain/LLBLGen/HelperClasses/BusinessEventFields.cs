using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class BusinessEventFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "BusinessEvent", typeof(int));
        public static EntityField2 Type => new EntityField2("Type", "BusinessEvent", typeof(BusinessEventOfType));
        public static EntityField2 Identifier => new EntityField2("Identifier", "BusinessEvent", typeof(string));
        public static EntityField2 CardId => new EntityField2("CardId", "BusinessEvent", typeof(int));
    }
}
