using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class BusinessEventLineFields
    {
        public static EntityField2 Type => new EntityField2("Type", "BusinessEventLine", typeof(BusinessEventLineTypes));
    }
}
