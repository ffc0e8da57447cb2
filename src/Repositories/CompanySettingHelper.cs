using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.ServiceModel;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class CompanySettingHelper
    {
        /// <summary>
        /// Counts every location row, so true only when there are at least two.
        /// </summary>
        public static bool HasMultipleLocations(IAdapterContext context)
        {
            // The adapter is disposed here, closing its connection before the result is returned.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var query = factory.Create()
                    .Select(LocationFields.RecordId.Count());

                var recordCount = adapter.FetchScalar<int>(query);

                return (recordCount > 1);
            }
        }
    }
}
