// Replacement of the ORM runtime, written for this project from its calls (see README): an expression
// selected under a name.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public sealed class ExpressionDefinition : IEntityFieldCore, ISqlFragment
    {
        private readonly IExpression _expression;
        private readonly string _alias;

        internal ExpressionDefinition(IExpression expression, string alias)
        {
            _expression = expression;
            _alias = alias;
        }

        /// <summary>
        /// The expression without its name, as a comparison reads it.
        /// </summary>
        internal IExpression Expression => _expression;

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return writer.Write(_expression) + " AS " + QueryWriter.Quote(_alias);
        }
    }
}
