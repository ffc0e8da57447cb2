/*
 * Fetches a QuerySpec entity query through an adapter and returns its entities typed as TEntity.
 */
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities
{
    public static class AdapterQueryExtensions
    {
        /// <summary>
        /// The entities that the query reads, fetched at once.
        /// </summary>
        public static IEnumerable<TEntity> FetchQueryEntity<TEntity>(this IDataAccessAdapter adapter, EntityQuery<TEntity> query)
            where TEntity : EntityBase2, new()
        {
            // Hands the query to the library's FetchQuery and returns the entity collection it
            // fills.
            return adapter.FetchQuery(query);
        }
    }
}
