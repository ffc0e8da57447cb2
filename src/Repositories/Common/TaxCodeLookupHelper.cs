/*
 * Loads every tax code with its paid and collected account links and its consolidated child codes
 * through prefetch paths, then maps each one into an ITaxCodeProjection keyed by Id.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.ARLive.Dynamic;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Common
{
    public static class TaxCodeLookupHelper
    {
        public static IDictionary<int, ITaxCodeProjection> Load(HuxleyAdapter adapter)
        {
            // The inclusions fetch only the account and element id columns of the related rows,
            // and the consolidated path skips rows that have no element id.
            var taxCodeQuery = new QueryFactory().TaxCode
                .WithPath(TaxCodeEntity.PrefetchPathTaxCodePaidAccount
                    .WithInclusions(TaxCodePaidAccountFields.AccountRecordId))
                .WithPath(TaxCodeEntity.PrefetchPathTaxCodeCollectedAccount
                    .WithInclusions(TaxCodeCollectedAccountFields.AccountRecordId))
                .WithPath(TaxCodeEntity.PrefetchPathConsolidatedTaxCodesUsingTaxCodeOwner
                    .WithFilter(ConsolidatedTaxCodeFields.TaxCodeElementRecordId.IsNotNull())
                    .WithInclusions(ConsolidatedTaxCodeFields.TaxCodeElementRecordId));

            // ToDictionary throws if two projections share an Id.
            return adapter.FetchQueryEntity(taxCodeQuery).Select(Map)
                .ToDictionary(entity => entity.Id);
        }

        private static ITaxCodeProjection Map(TaxCodeEntity source)
        {
            var projection = source.Copy<TaxCodeEntity, ITaxCodeProjection, ITaxCodeProjection>();

            // When a link is absent, the account id keeps whatever Copy set.
            if (source.TaxCodeCollectedAccount != null)
                projection.CollectedAccountId = source.TaxCodeCollectedAccount.AccountRecordId;

            if (source.TaxCodePaidAccount != null)
                projection.PaidAccountId = source.TaxCodePaidAccount.AccountRecordId;

            // Children holds the record ids of the consolidated element codes; the HasValue test
            // repeats the prefetch filter in memory.
            projection.Children = source.ConsolidatedTaxCodesUsingTaxCodeOwner
                .Where(x => x.TaxCodeElementRecordId.HasValue)
                .Select(x => x.TaxCodeElementRecordId.Value)
                .ToList();

            return projection;
        }
    }
}
