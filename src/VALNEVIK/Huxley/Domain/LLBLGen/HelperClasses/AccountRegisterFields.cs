/*
 * Field descriptors for AccountRegister, each made anew on every read. AccountId, Year and Month
 * are separate ints, so selecting one account's month 7 means matching all three.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class AccountRegisterFields
    {
        public static EntityField2 AccountId => new EntityField2("AccountId", "AccountRegister", typeof(int));
        public static EntityField2 Year => new EntityField2("Year", "AccountRegister", typeof(int));
        public static EntityField2 Month => new EntityField2("Month", "AccountRegister", typeof(int));
        public static EntityField2 Balance => new EntityField2("Balance", "AccountRegister", typeof(decimal));
        public static EntityField2 Balance13Period => new EntityField2("Balance13Period", "AccountRegister", typeof(decimal));
    }
}
