/*
 * Reads one user's customer-search preference from the company file. It opens an adapter on the
 * context's connection and selects the SearchCustomersById column of that user's rows as a bool.
 */
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class UserPreferenceHelper
    {
        /// <summary>
        /// The user's stored preference; a user with none stored searches customers by name.
        /// </summary>
        public static bool SearchCustomersById(IAdapterContext context, int userId)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var query = factory.Create()
                    .Where(UserPreferenceFields.UserId == userId)
                    .Select(UserPreferenceFields.SearchCustomersById)
                    .WithProjector(f => f.Get<bool>(0));

                // When the user has several rows, only the first one read counts. When the user
                // has none, the default false comes back.
                return adapter.FetchQuery(query).FirstOrDefault();
            }
        }
    }
}
