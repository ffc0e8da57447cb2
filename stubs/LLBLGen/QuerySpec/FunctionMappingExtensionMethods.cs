// Replacement of the ORM runtime, written for this project from its calls (see README): the SQL
// functions and arithmetic that the project calls on fields and expressions, written for SQLite.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public static class FunctionMappingExtensionMethods
    {
        public static FunctionMappingExpression Length(this IExpression expression)
        {
            return new FunctionMappingExpression("LENGTH({0})", expression);
        }

        /// <summary>
        /// The text repeated count times.
        /// </summary>
        public static FunctionMappingExpression Replicate(this IExpression text, object count)
        {
            return new FunctionMappingExpression("REPLACE(PRINTF('%.*c', {1}, 'x'), 'x', {0})", text, count);
        }

        public static FunctionMappingExpression ToUpper(this IExpression expression)
        {
            return new FunctionMappingExpression("UPPER({0})", expression);
        }

        public static Expression Add(this IExpression left, object right)
        {
            return new Expression(left, "+", right);
        }

        public static Expression Sub(this IExpression left, object right)
        {
            return new Expression(left, "-", right);
        }

        public static Expression Mul(this IExpression left, object right)
        {
            return new Expression(left, "*", right);
        }

        public static AggregateFunction Max(this IExpression expression)
        {
            return new AggregateFunction("MAX", expression);
        }

        public static Predicate IsNull(this IExpression expression)
        {
            return new FieldCompareValuePredicate(expression, ComparisonOperator.Equal, null);
        }

        public static Predicate IsNotNull(this IExpression expression)
        {
            return new FieldCompareValuePredicate(expression, ComparisonOperator.NotEqual, null);
        }

        public static Predicate IsNullOrEmpty(this IExpression expression)
        {
            return expression.IsNull() | expression.Equal(string.Empty);
        }

        /// <summary>
        /// The field as the entity set under the alias holds it.
        /// </summary>
        public static EntityField2 Source(this EntityField2 field, string alias)
        {
            return field.SetObjectAlias(alias);
        }
    }
}
