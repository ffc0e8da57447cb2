// Replacement of the ORM runtime, written for this project from its calls (see README): joins
// predicates with AND or OR.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class PredicateExtensionMethods
    {
        public static PredicateExpression And(this IPredicate left, IPredicate right)
        {
            return (PredicateExpression)new PredicateExpression(left).AddWithAnd(right);
        }

        public static PredicateExpression Or(this IPredicate left, IPredicate right)
        {
            return (PredicateExpression)new PredicateExpression(left).AddWithOr(right);
        }
    }
}
