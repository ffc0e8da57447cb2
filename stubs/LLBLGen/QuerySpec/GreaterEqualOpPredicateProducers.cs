// Replacement of the ORM runtime, written for this project from its calls (see README): the GreaterEqual
// comparison of an expression with a value.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class GreaterEqualOpPredicateProducers
    {
        public static Predicate GreaterEqual(IExpression left, object right)
        {
            return ExpressionExtensions.GreaterEqual(left, right);
        }
    }
}
