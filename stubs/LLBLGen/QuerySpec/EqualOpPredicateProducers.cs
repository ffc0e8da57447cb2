// Replacement of the ORM runtime, written for this project from its calls (see README): the Equal
// comparison of an expression with a value.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class EqualOpPredicateProducers
    {
        public static Predicate Equal(IExpression left, object right)
        {
            return ExpressionExtensions.Equal(left, right);
        }
    }
}
