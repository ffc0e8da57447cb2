/*
 * Descriptors for UserPreference, an integer user id and a boolean flag, each EntityField2 built
 * fresh on every read.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class UserPreferenceFields
    {
        public static EntityField2 UserId => new EntityField2("UserId", "UserPreference", typeof(int));
        public static EntityField2 SearchCustomersById => new EntityField2("SearchCustomersById", "UserPreference", typeof(bool));
    }
}
