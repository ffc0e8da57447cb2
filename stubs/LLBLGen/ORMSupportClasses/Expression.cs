// Replacement of the ORM runtime, written for this project from its calls (see README): arithmetic on
// fields, expressions and values, such as "a" + "b", in brackets. Division is done in floating point.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class Expression : IExpression, ISqlFragment
    {
        private readonly object _left;
        private readonly string _operator;
        private readonly object _right;

        /// <summary>
        /// The field or value as an expression.
        /// </summary>
        public Expression(object value)
            : this(value, null, null)
        {
        }

        internal Expression(object left, string sqlOperator, object right)
        {
            _left = left;
            _operator = sqlOperator;
            _right = right;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return ToSql(writer);
        }

        internal virtual string ToSql(QueryWriter writer)
        {
            if (_operator == null)
            {
                return writer.Write(_left);
            }
            var left = _operator == "/" ? "1.0 * " + writer.Write(_left) : writer.Write(_left);
            var sqlOperator = _operator == "+" && (IsText(_left) || IsText(_right)) ? "||" : _operator;
            return "(" + left + " " + sqlOperator + " " + writer.Write(_right) + ")";
        }

        /// <summary>
        /// Text is joined with || where numbers are added.
        /// </summary>
        internal virtual bool IsText(object operand)
        {
            return operand is string || (operand is EntityField2 field && field.DataType == typeof(string)) || (operand is Expression e && e.IsText(e._left));
        }

        public static Expression operator +(Expression left, object right)
        {
            return new Expression(left, "+", right);
        }

        public static Expression operator -(Expression left, object right)
        {
            return new Expression(left, "-", right);
        }

        public static Expression operator *(Expression left, object right)
        {
            return new Expression(left, "*", right);
        }

        public static Expression operator /(Expression left, object right)
        {
            return new Expression(left, "/", right);
        }
    }
}
