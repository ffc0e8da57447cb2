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
}
