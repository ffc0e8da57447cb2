using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class SoldItemFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "SoldItem", typeof(int));
        public static EntityField2 NumberItemsPerSellingUnit => new EntityField2("NumberItemsPerSellingUnit", "SoldItem", typeof(decimal));
    }
}
