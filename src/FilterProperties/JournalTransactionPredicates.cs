/*
 * Builds LLBLGen predicates over journal transaction fields: an id-list predicate on UserId, and
 * comparisons on JournalType and DatePosted using the caller's operator, which return null when no
 * value was given.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class JournalTransactionPredicates
    {
        public static IPredicate GetJournalTypePredicate(ComparisonOperator oOperator, SourceJournalTypes type)
        {
            // NotSpecified means no journal type filter, so null is returned instead of a
            // predicate, and callers must allow for that null.
            return type != SourceJournalTypes.NotSpecified
                       ? LLBLGenPredicateBuilder.BuildPredicate(JournalTransactionFields.JournalType, oOperator, type)
                       : null;
        }

        public static IPredicate GetUserIdPredicate(IEnumerable<int> userIds)
        {
            return LLBLGenPredicateBuilder.BuildInPredicate(JournalTransactionFields.UserId, userIds);
        }

        public static IPredicate GetDatePostedPredicate(ComparisonOperator oOperator, DateTime? datePosted)
        {
            // A null date likewise yields a null predicate; otherwise the nullable value goes to
            // the builder with the given operator.
            return datePosted != null ? LLBLGenPredicateBuilder.BuildPredicate(JournalTransactionFields.DatePosted, oOperator, datePosted) : null;
        }
    }
}
