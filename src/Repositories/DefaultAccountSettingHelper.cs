/*
 * Read the account record id stored as a company default account, either for one setting type or
 * for a predicate the caller builds. Both overloads end in the same scalar fetch.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    static class DefaultAccountSettingHelper
    {
        public static int GetDefaultAccount(IDataAccessAdapter adapter, QueryFactory factory, DefaultAccountSettingType settingType)
        {
            var predicateExpression = new PredicateExpression();
            // The setting type is compared with AccountIndex, so each setting type picks its row
            // by that index.
            predicateExpression.Add(CompanyDefaultAccountFields.AccountIndex == settingType);

            return GetDefaultAccount(adapter, factory, predicateExpression);
        }

        public static int GetDefaultAccount(IDataAccessAdapter adapter, QueryFactory factory, IPredicate predicate)
        {
            // Only AccountRecordId is selected from the rows that match, and FetchScalar reads it
            // as an int.
            var q = factory.Create()
                .Where(predicate)
                .Select(CompanyDefaultAccountFields.AccountRecordId);
            return adapter.FetchScalar<int>(q);
        }
    }
}
