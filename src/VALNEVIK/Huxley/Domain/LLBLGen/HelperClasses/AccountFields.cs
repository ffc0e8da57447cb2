/*
 * Builds EntityField2 descriptors for the Account entity, each naming a field, the entity and its
 * .NET type. Every property is expression-bodied, so each read creates a new descriptor.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class AccountFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Account", typeof(int));
        public static EntityField2 AccountIdentifier => new EntityField2("AccountIdentifier", "Account", typeof(string));
        public static EntityField2 AccountName => new EntityField2("AccountName", "Account", typeof(string));
        /// <summary>
        /// Typed as the AccountType enum, not as an int.
        /// </summary>
        public static EntityField2 AcctType => new EntityField2("AcctType", "Account", typeof(AccountType));
        public static EntityField2 IsHeader => new EntityField2("IsHeader", "Account", typeof(bool));
        public static EntityField2 ParentAccountId => new EntityField2("ParentAccountId", "Account", typeof(int));
    }
}
