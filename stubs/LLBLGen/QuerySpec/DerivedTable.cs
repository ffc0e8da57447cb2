// Replacement of the ORM runtime, written for this project from its calls (see README): a query whose
// rows another query reads under an alias.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    internal sealed class DerivedTable : IJoinOperand, ISqlFragment, IEntitySource
    {
        private readonly DynamicQuery _query;

        public DerivedTable(DynamicQuery query, string alias)
        {
            _query = query;
            SourceName = alias;
        }

        public string SourceName { get; }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return "(" + writer.Write(_query) + ") AS " + QueryWriter.Quote(SourceName);
        }
    }
}
