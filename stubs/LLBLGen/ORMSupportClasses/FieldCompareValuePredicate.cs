// Replacement of the ORM runtime, written for this project from its calls (see README): compares an
// expression with a value or with another expression; a null value gives IS NULL / IS NOT NULL.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class FieldCompareValuePredicate : Predicate, ISqlFragment
    {
        private readonly IExpression _left;
        private readonly ComparisonOperator _operator;
        private readonly object _right;

        public FieldCompareValuePredicate(IExpression left, ComparisonOperator comparisonOperator, object right)
        {
            _left = left;
            _operator = comparisonOperator;
            _right = right;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            var left = writer.Write(_left);
            if (_right == null && (_operator == ComparisonOperator.Equal || _operator == ComparisonOperator.NotEqual))
            {
                return left + (_operator == ComparisonOperator.Equal ? " IS NULL" : " IS NOT NULL");
            }
            return left + " " + SqlOperator(_operator) + " " + writer.Write(_right);
        }

        private static string SqlOperator(ComparisonOperator comparisonOperator)
        {
            switch (comparisonOperator)
            {
                case ComparisonOperator.Equal: return "=";
                case ComparisonOperator.NotEqual: return "<>";
                case ComparisonOperator.GreaterEqual: return ">=";
                case ComparisonOperator.GreaterThan: return ">";
                case ComparisonOperator.LessEqual: return "<=";
                case ComparisonOperator.LesserThan: return "<";
                default: throw new ArgumentOutOfRangeException(nameof(comparisonOperator));
            }
        }
    }
}
