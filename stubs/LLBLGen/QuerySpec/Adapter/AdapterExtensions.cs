// Replacement of the ORM runtime, written for this project from its calls (see README): runs a query
// on an adapter and reads its rows back.
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace SD.LLBLGen.Pro.QuerySpec.Adapter
{
    public static class AdapterExtensions
    {
        public static List<T> FetchQuery<T>(this IDataAccessAdapter adapter, DynamicQuery<T> query)
        {
            return ((DataAccessAdapterBase)adapter).FetchRows(query)
                .Select(row => query.Projector(new ProjectionRow(row)))
                .ToList();
        }

        /// <summary>
        /// The first column of the first row.
        /// </summary>
        public static T FetchScalar<T>(this IDataAccessAdapter adapter, DynamicQuery query)
        {
            return (T)ValueReader.Read(((DataAccessAdapterBase)adapter).FetchRows(query).First()[0], typeof(T));
        }

        /// <summary>
        /// Every row of the entity's table, each column set on the entity property of the same name.
        /// </summary>
        public static List<TEntity> FetchQuery<TEntity>(this IDataAccessAdapter adapter, EntityQuery<TEntity> query)
            where TEntity : EntityBase2, new()
        {
            var columns = new List<string>();
            var rows = ((DataAccessAdapterBase)adapter).FetchRows(new EntityRowsQuery<TEntity>(query), columns);
            var properties = columns.Select(c => typeof(TEntity).GetProperty(c)).ToList();
            return rows.Select(row =>
            {
                var entity = new TEntity();
                for (var i = 0; i < row.Length; i++)
                {
                    properties[i]?.SetValue(entity, ValueReader.Read(row[i], properties[i].PropertyType));
                }
                return entity;
            }).ToList();
        }
    }
}
