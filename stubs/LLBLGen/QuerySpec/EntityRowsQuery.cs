// Replacement of the ORM runtime, written for this project from its calls (see README): a SELECT of
// every column of one entity query.
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    internal sealed class EntityRowsQuery<TEntity> : ISqlFragment
        where TEntity : EntityBase2
    {
        private readonly EntityQuery<TEntity> _query;

        public EntityRowsQuery(EntityQuery<TEntity> query)
        {
            _query = query;
        }

        public string ToSql(QueryWriter writer)
        {
            var sql = "SELECT * FROM " + writer.Write(_query);
            return _query.WherePredicate == null ? sql : sql + " WHERE " + writer.Write(_query.WherePredicate);
        }
    }

    /// <summary>
    /// Every column of the rows of a table that the filter keeps (null keeps all).
    /// </summary>
    internal sealed class TableRowsQuery : ISqlFragment
    {
        private readonly string _table;
        private readonly IPredicate _filter;

        public TableRowsQuery(string table, IPredicate filter)
        {
            _table = table;
            _filter = filter;
        }

        public string ToSql(QueryWriter writer)
        {
            var sql = "SELECT * FROM " + QueryWriter.Quote(_table);
            return _filter == null ? sql : sql + " WHERE " + writer.Write(_filter);
        }
    }
}
