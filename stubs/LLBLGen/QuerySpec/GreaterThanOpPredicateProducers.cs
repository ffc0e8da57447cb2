// Replacement of the ORM runtime, written for this project from its calls (see README): the GreaterThan
// comparison of an expression with a value.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class GreaterThanOpPredicateProducers
    {
        /// <summary>
        /// A named expression compares by its value.
        /// </summary>
        public static Predicate GreaterThan(IExpression left, object right)
        {
            return ExpressionExtensions.GreaterThan(left is ExpressionDefinition named ? named.Expression : left, right);
        }
    }
}
