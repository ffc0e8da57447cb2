using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CardFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Card", typeof(int));
        public static EntityField2 CardType => new EntityField2("CardType", "Card", typeof(int));
        public static EntityField2 CardIdentifier => new EntityField2("CardIdentifier", "Card", typeof(string));
        public static EntityField2 Name => new EntityField2("Name", "Card", typeof(string));
        public static EntityField2 Name2 => new EntityField2("Name2", "Card", typeof(string));
        public static EntityField2 CompanyName => new EntityField2("CompanyName", "Card", typeof(string));
        public static EntityField2 IsIndividual => new EntityField2("IsIndividual", "Card", typeof(bool));
        public static EntityField2 Notes => new EntityField2("Notes", "Card", typeof(string));
    }
}
