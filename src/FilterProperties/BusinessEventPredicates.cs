/*
 * Builds an LLBLGen predicate over business event card ids by passing the CardId field and the
 * given ids to LLBLGenPredicateBuilder.BuildInPredicate.
 */
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;


namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class BusinessEventPredicates
    {
        public static IPredicate GetCardIdPredicate(IEnumerable<int> cardIds)
        {
            return LLBLGenPredicateBuilder.BuildInPredicate(BusinessEventFields.CardId, cardIds);
        }
    }
}
