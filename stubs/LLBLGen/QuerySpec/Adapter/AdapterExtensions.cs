// Replacement of the ORM runtime, written for this project from its calls (see README): runs a query
// on an adapter and reads its rows back.
using System;
using System.Collections;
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
        /// Every row of the entity's table, each column set on the entity property of the same name,
        /// with the related entities of the query's prefetch paths.
        /// </summary>
        public static List<TEntity> FetchQuery<TEntity>(this IDataAccessAdapter adapter, EntityQuery<TEntity> query)
            where TEntity : EntityBase2, new()
        {
            var entities = ReadEntities(adapter, typeof(TEntity), new EntityRowsQuery<TEntity>(query)).Cast<TEntity>().ToList();
            foreach (var path in query.Paths.Cast<PrefetchPathElement2>())
            {
                // The table name is the related type's name with its "Entity" ending cut off,
                // unlike LLBLGen, which takes table names from its generated persistence info.
                var table = path.RelatedEntityType.Name.Substring(0, path.RelatedEntityType.Name.Length - "Entity".Length);
                var related = ReadEntities(adapter, path.RelatedEntityType, new TableRowsQuery(table, path.Filter));
                var relatedKey = path.RelatedEntityType.GetProperty(path.RelatedField.Name);
                var ownKey = typeof(TEntity).GetProperty(path.OwnField.Name);
                var property = typeof(TEntity).GetProperty(path.PropertyName);
                foreach (var entity in entities)
                {
                    var matches = related.Where(r => Equals(relatedKey.GetValue(r), ownKey.GetValue(entity))).ToList();
                    if (typeof(IList).IsAssignableFrom(property.PropertyType))
                    {
                        var list = (IList)Activator.CreateInstance(property.PropertyType);
                        matches.ForEach(m => list.Add(m));
                        property.SetValue(entity, list);
                    }
                    else
                    {
                        property.SetValue(entity, matches.FirstOrDefault());
                    }
                }
            }
            return entities;
        }

        private static List<object> ReadEntities(IDataAccessAdapter adapter, Type entityType, ISqlFragment query)
        {
            var columns = new List<string>();
            var rows = ((DataAccessAdapterBase)adapter).FetchRows(query, columns);
            // Each column maps to the entity property of the same name, and a column with no such
            // property is skipped. LLBLGen maps fields through persistence info instead.
            var properties = columns.Select(c => entityType.GetProperty(c)).ToList();
            return rows.Select(row =>
            {
                var entity = Activator.CreateInstance(entityType);
                for (var i = 0; i < row.Length; i++)
                {
                    properties[i]?.SetValue(entity, ValueReader.Read(row[i], properties[i].PropertyType));
                }
                return entity;
            }).ToList();
        }
    }
}
