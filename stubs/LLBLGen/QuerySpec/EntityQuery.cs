// Replacement of the ORM runtime, written for this project from its calls (see README): the rows of
// one entity's table, named like the entity class without "Entity".
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public class EntityQuery<TEntity> : IJoinOperand, ISqlFragment
        where TEntity : EntityBase2
    {
        internal static string TableName
        {
            get
            {
                var name = typeof(TEntity).Name;
                return name.EndsWith("Entity") ? name.Substring(0, name.Length - "Entity".Length) : name;
            }
        }

        private IPredicate _where;

        /// <summary>
        /// A copy of the query that keeps only the rows that the predicate keeps; null keeps all.
        /// </summary>
        public EntityQuery<TEntity> Where(IPredicate predicate)
        {
            return new EntityQuery<TEntity> { _where = predicate };
        }

        public DynamicQuery Select(params object[] fields)
        {
            return new DynamicQuery().From(new EntityQuery<TEntity>()).Where(_where).Select(fields);
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return QueryWriter.Quote(TableName);
        }
    }
}
