using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CategoryFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Category", typeof(int));
    }
}
