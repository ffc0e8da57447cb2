// Replacement of the ORM runtime, written for this project from its calls (see README): the rows of
// one entity's table, named like the entity class without "Entity".
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public class EntityQuery<TEntity> : IJoinOperand, ISqlFragment, IEntitySource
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
        private string _alias;
        private IPrefetchPathElement2[] _paths = new IPrefetchPathElement2[0];

        /// <summary>
        /// The related entities that a fetch also reads.
        /// </summary>
        internal IPrefetchPathElement2[] Paths => _paths;

        public EntityQuery<TEntity> WithPath(IPrefetchPathElement2 path)
        {
            var copy = (EntityQuery<TEntity>)MemberwiseClone();
            copy._paths = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Append(_paths, path));
            return copy;
        }

        /// <summary>
        /// The rows that the predicate keeps; null keeps all.
        /// </summary>
        internal IPredicate WherePredicate => _where;

        /// <summary>
        /// A copy of the query that keeps only the rows that the predicate keeps; null keeps all.
        /// </summary>
        public EntityQuery<TEntity> Where(IPredicate predicate)
        {
            return new EntityQuery<TEntity> { _where = predicate, _alias = _alias };
        }

        /// <summary>
        /// A copy of the query that also keeps only the rows that the predicate keeps.
        /// </summary>
        public EntityQuery<TEntity> AndWhere(IPredicate predicate)
        {
            return Where(_where == null ? predicate : new PredicateExpression(_where).AddWithAnd(predicate));
        }

        /// <summary>
        /// The fields to fill; every column is read here, so the query is returned as it is.
        /// </summary>
        public EntityQuery<TEntity> Include(params IEntityFieldCore[] fields)
        {
            return this;
        }

        public EntityQuery<TEntity> As(string alias)
        {
            return new EntityQuery<TEntity> { _where = _where, _alias = alias };
        }

        public EntityQuery<T> As<T>(string alias) where T : EntityBase2
        {
            return new EntityQuery<T>().As(alias);
        }

        string IEntitySource.SourceName => _alias ?? TableName;

        public DynamicQuery Select(params object[] fields)
        {
            return new DynamicQuery().From(new EntityQuery<TEntity> { _alias = _alias }).Where(_where).Select(fields);
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            return QueryWriter.Quote(TableName) + (_alias == null ? string.Empty : " AS " + QueryWriter.Quote(_alias));
        }
    }
}
