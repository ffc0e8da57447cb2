/*
 * Reads two company-level settings. The local currency is projected into a report currency object
 * using the caller's adapter and factory. Whether the company has more than one location is
 * answered by counting location records over a connection taken from the adapter context.
 */
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.ServiceModel;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class CompanySettingHelper
    {
        /// <summary>
        /// The company file's local currency; Single throws unless exactly one currency is local.
        /// </summary>
        public static IRptCurrency GetLocalCurrency(IDataAccessAdapter adapter, QueryFactory factory)
        {
            var query = factory.Create()
                .Where(CurrencyFields.IsLocal == true)
                .Select(CurrencyFields.RecordId, CurrencyFields.Code, CurrencyFields.Description)
                .WithProjector(f => new RptCurrency { Id = f.Get<int>(0), Code = f.Get<string>(1), Description = f.Get<string>(2) });
            return adapter.FetchQuery(query).Single();
        }

        /// <summary>
        /// Creates and disposes its own adapter on the context's connection, unlike
        /// GetLocalCurrency, which uses the caller's adapter.
        /// </summary>
        public static bool HasMultipleLocations(IAdapterContext context)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var query = factory.Create()
                    .Select(LocationFields.RecordId.Count());

                // The Count query returns a single scalar of all location records, with no filter.
                var recordCount = adapter.FetchScalar<int>(query);

                // Zero or one location gives false, and only two or more give true.
                return (recordCount > 1);
            }
        }
    }
}
