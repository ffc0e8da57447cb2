// Replacement of the ORM runtime, written for this project from its calls (see README): a SELECT of
// fields and expressions; without From it reads the one entity that its fields belong to.
using System;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec
{
    public class DynamicQuery : ISqlFragment
    {
        private IJoinOperand _from;
        private IPredicate _where;
        private object[] _select = new object[0];
        private object[] _groupBy = new object[0];
        private IPredicate _having;
        private SortClause[] _orderBy = new SortClause[0];

        public DynamicQuery From(IJoinOperand operand)
        {
            _from = operand;
            return this;
        }

        /// <summary>
        /// A null predicate leaves the query unfiltered.
        /// </summary>
        public DynamicQuery Where(IPredicate predicate)
        {
            _where = predicate;
            return this;
        }

        public DynamicQuery Select(params object[] fields)
        {
            _select = fields;
            return this;
        }

        /// <summary>
        /// Selects the values that the projection reads with ToValue, and makes its objects of the rows.
        /// </summary>
        public DynamicQuery<T> Select<T>(System.Linq.Expressions.Expression<Func<T>> projection)
        {
            var compiled = ProjectionCompiler.Compile(projection);
            _select = compiled.Selected;
            return new DynamicQuery<T>(this, compiled.Projector);
        }

        /// <summary>
        /// The query as a set of rows that another query reads under the alias.
        /// </summary>
        public IJoinOperand As(string alias)
        {
            return new DerivedTable(this, alias);
        }

        public DynamicQuery GroupBy(params object[] fields)
        {
            _groupBy = fields;
            return this;
        }

        /// <summary>
        /// A condition on the groups; a null or empty one keeps every group.
        /// </summary>
        public DynamicQuery Having(IPredicate predicate)
        {
            _having = predicate;
            return this;
        }

        public DynamicQuery OrderBy(params SortClause[] clauses)
        {
            _orderBy = clauses;
            return this;
        }

        public DynamicQuery<T> WithProjector<T>(Func<ProjectionRow, T> projector)
        {
            return new DynamicQuery<T>(this, projector);
        }

        internal void CopyTo(DynamicQuery target)
        {
            target._from = _from;
            target._where = _where;
            target._select = _select;
            target._groupBy = _groupBy;
            target._having = _having;
            target._orderBy = _orderBy;
        }

        string ISqlFragment.ToSql(QueryWriter writer)
        {
            var sql = "SELECT " + string.Join(", ", _select.Select(writer.Write)) + " FROM " + FromSql(writer);
            if (_where != null)
            {
                sql += " WHERE " + writer.Write(_where);
            }
            if (_groupBy.Length > 0)
            {
                sql += " GROUP BY " + string.Join(", ", _groupBy.Select(writer.Write));
            }
            if (_having != null)
            {
                sql += " HAVING " + writer.Write(_having);
            }
            if (_orderBy.Length > 0)
            {
                sql += " ORDER BY " + string.Join(", ", _orderBy.Select(writer.Write));
            }
            return sql;
        }

        private string FromSql(QueryWriter writer)
        {
            if (_from != null)
            {
                return writer.Write(_from);
            }
            var sources = _select.Select(s => s is AggregateFunction aggregate ? aggregate.Field : s).OfType<EntityField2>()
                .Select(f => QueryWriter.Quote(f.ContainingObjectName))
                .Distinct()
                .ToList();
            if (sources.Count != 1)
            {
                throw new InvalidOperationException("A query over several entities needs From.");
            }
            return sources[0];
        }
    }
}
