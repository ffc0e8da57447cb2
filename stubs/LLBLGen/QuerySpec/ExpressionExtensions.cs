// Replacement of the ORM runtime, written for this project from its calls (see README): functions of
// an expression and its comparisons with a value or another expression.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class ExpressionExtensions
    {
        public static ExpressionDefinition As(this IExpression expression, string alias)
        {
            return new ExpressionDefinition(expression, alias);
        }

        public static FunctionMappingExpression Round(this IExpression expression, int decimals)
        {
            return new FunctionMappingExpression("ROUND({0}, {1})", expression, decimals);
        }

        public static Predicate Between(this IExpression expression, object from, object to)
        {
            // The range is written as two comparisons joined with AND, not as the single BETWEEN
            // predicate that LLBLGen builds. Both include both ends.
            return expression.GreaterEqual(from) & expression.LesserEqual(to);
        }

        public static Predicate Equal(this IExpression left, object right)
        {
            return new FieldCompareValuePredicate(left, ComparisonOperator.Equal, right);
        }

        public static Predicate NotEqual(this IExpression left, object right)
        {
            return new FieldCompareValuePredicate(left, ComparisonOperator.NotEqual, right);
        }

        public static Predicate GreaterEqual(this IExpression left, object right)
        {
            return new FieldCompareValuePredicate(left, ComparisonOperator.GreaterEqual, right);
        }

        public static Predicate GreaterThan(this IExpression left, object right)
        {
            return new FieldCompareValuePredicate(left, ComparisonOperator.GreaterThan, right);
        }

        public static Predicate LesserThan(this IExpression left, object right)
        {
            return new FieldCompareValuePredicate(left, ComparisonOperator.LesserThan, right);
        }

        public static Predicate LesserEqual(this IExpression left, object right)
        {
            return new FieldCompareValuePredicate(left, ComparisonOperator.LessEqual, right);
        }
    }
}
