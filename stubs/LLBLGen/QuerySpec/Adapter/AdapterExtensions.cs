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
    }
}
