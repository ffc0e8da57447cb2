// Replacement of the ORM runtime, written for this project from its calls (see README): arithmetic on
// fields, expressions and values, such as "a" + "b", in brackets. Division is done in floating point.
namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public class Expression : IExpression, ISqlFragment
    {
        private readonly object _left;
        private readonly string _operator;
        private readonly object _right;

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
            var left = _operator == "/" ? "1.0 * " + writer.Write(_left) : writer.Write(_left);
            return "(" + left + " " + _operator + " " + writer.Write(_right) + ")";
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
