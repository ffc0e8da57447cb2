/*
 * Exposes LLBLGen field descriptors for the Currency entity, for use in predicates and sort
 * clauses. The property getter builds a new EntityField2 on every access.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CurrencyFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Currency", typeof(int));
        public static EntityField2 Code => new EntityField2("Code", "Currency", typeof(string));
        public static EntityField2 Description => new EntityField2("Description", "Currency", typeof(string));
        /// <summary>
        /// This field is typed as bool, so a predicate on it compares against true or false rather
        /// than a number.
        /// </summary>
        public static EntityField2 IsLocal => new EntityField2("IsLocal", "Currency", typeof(bool));
    }
}
