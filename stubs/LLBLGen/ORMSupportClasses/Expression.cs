// Replacement of the ORM runtime, written for this project from its calls (see README): arithmetic on
// fields and values, such as "a" + "b", in brackets.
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
            return "(" + writer.Write(_left) + " " + _operator + " " + writer.Write(_right) + ")";
        }

        public static Expression operator +(Expression left, object right)
        {
            return new Expression(left, "+", right);
        }

        public static Expression operator -(Expression left, object right)
        {
            return new Expression(left, "-", right);
        }
    }
}
