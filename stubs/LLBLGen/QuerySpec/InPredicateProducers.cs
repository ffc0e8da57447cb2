// Replacement of the ORM runtime, written for this project from its calls (see README): IN predicates
// on a list of values or on a sub-query.
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class InPredicateProducers
    {
        public static Predicate In<T>(this IEntityFieldCore field, IEnumerable<T> values)
        {
            return new FieldCompareSetPredicate(field, values);
        }

        public static Predicate In(this IEntityFieldCore field, DynamicQuery query)
        {
            return new FieldCompareSetPredicate(field, query);
        }
    }
}
