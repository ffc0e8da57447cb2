// Replacement of the ORM runtime, written for this project from its calls (see README): a list of conditions joined with AND or OR.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IPredicateExpression : IPredicate
    {
        IPredicateExpression Add(IPredicate predicate);
        IPredicateExpression AddWithAnd(IPredicate predicate);
        IPredicateExpression AddWithOr(IPredicate predicate);
    }
}
