// Replacement of the ORM runtime, written for this project from its calls (see README): the order of
// a query's rows by a field, first to last.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public sealed class SortClause : ISqlFragment
    {
        private readonly IExpression _field;

        internal SortClause(IExpression field)
        {
            _field = field;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return writer.Write(_field) + " ASC";
        }
    }

    public static class SortClauseExtensionMethods
    {
        public static SortClause Ascending(this IEntityFieldCore field)
        {
            return new SortClause(field);
        }
    }
}
