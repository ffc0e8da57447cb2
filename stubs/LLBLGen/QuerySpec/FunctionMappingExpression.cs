// Replacement of the ORM runtime, written for this project from its calls (see README): a SQL function
// or CASE expression that a query selects, compares or computes with.
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public class FunctionMappingExpression : Expression, IEntityField2
    {
        private readonly string _format;
        private readonly object[] _arguments;

        internal FunctionMappingExpression(string format, params object[] arguments)
            : base(null, null, null)
        {
            _format = format;
            _arguments = arguments;
        }

        internal override string ToSql(QueryWriter writer)
        {
            return string.Format(_format, _arguments.Select(a => a == null ? "NULL" : writer.Write(a)).ToArray<object>());
        }
    }
}
