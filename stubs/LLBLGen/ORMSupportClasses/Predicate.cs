// Replacement of the ORM runtime, written for this project from its calls (see README): the base of
// the predicates, which | and & join with OR and AND.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public abstract class Predicate : IPredicate
    {
        public static Predicate operator |(Predicate left, IPredicate right)
        {
            return (Predicate)new PredicateExpression(left).AddWithOr(right);
        }

        public static Predicate operator &(Predicate left, IPredicate right)
        {
            return (Predicate)new PredicateExpression(left).AddWithAnd(right);
        }
    }
}
