// Replacement of the ORM runtime, written for this project from its calls (see README): a SQL function
// of an expression and values, such as ROUND.
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public sealed class FunctionCall : IExpression, ISqlFragment
    {
        private readonly string _name;
        private readonly object[] _arguments;

        internal FunctionCall(string name, params object[] arguments)
        {
            _name = name;
            _arguments = arguments;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return _name + "(" + string.Join(", ", _arguments.Select(writer.Write)) + ")";
        }
    }
}
