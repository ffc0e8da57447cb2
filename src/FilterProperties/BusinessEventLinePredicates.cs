/*
 * Static factories that each pair one business event line field with a caller-supplied id list and
 * pass both to LLBLGenPredicateBuilder.BuildInPredicate, returning the resulting IPredicate.
 */
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class BusinessEventLinePredicates

    {
        public static IPredicate GetAccountIdPredicate(IEnumerable <int> accountIds)
        {
            return LLBLGenPredicateBuilder.BuildInPredicate(BusinessEventLineFields.AccountId, accountIds);
        }

        public static IPredicate GetItemIdPredicate(IEnumerable<int> itemIds)
        {
            // Item ids are matched on the ItemId field of the business event line.
            return LLBLGenPredicateBuilder.BuildInPredicate(BusinessEventLineFields.ItemId, itemIds);
        }
    }
}
