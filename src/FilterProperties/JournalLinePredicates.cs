/*
 * Static factories that build LLBLGen predicates over journal line fields from id lists, each
 * passing one field and the ids to LLBLGenPredicateBuilder.BuildInPredicate.
 */
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class JournalLinePredicates
    {
        public static IPredicate GetAccountIdPredicate(IEnumerable<int> accountIds)
        {
            // Account ids are compared with the AccountRecordId field, not a field named
            // AccountId.
            return LLBLGenPredicateBuilder.BuildInPredicate(JournalLineFields.AccountRecordId, accountIds);
        }

        public static IPredicate GetJobIdPredicate(IEnumerable<int> jobIds)
        {
            return LLBLGenPredicateBuilder.BuildInPredicate(JournalLineFields.JobId, jobIds);
        }
    }
}
