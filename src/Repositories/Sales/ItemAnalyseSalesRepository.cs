namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    using System.Collections.Generic;

    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.CollectionClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.DaoClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
    using VALNEVIK.Huxley.Report.API.Entities;
    using VALNEVIK.Huxley.Report.API.Entities.Sales;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
    using VALNEVIK.Huxley.Report.Services.Collections;
    using VALNEVIK.Huxley.Report.Services.Entities;
    using VALNEVIK.Huxley.Report.Services.Extensions;
    using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
    using VALNEVIK.Huxley.PresentationDomain.Reporting;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
    using VALNEVIK.Huxley.PresentationDomain.Sales;

    static class ItemAnalyseSalesRepository
    {
        #region Item Activities

        /// <summary>
        /// Every activity id must be a key in summaries, or the indexer throws
        /// KeyNotFoundException. Each activity's ItemSummary is replaced.
        /// </summary>
        internal static void ApplyItemSummaries(IEnumerable<RptItemAnalyseSales> itemActivities, IDictionary<int, IRptItemSummary> summaries)
        {
            foreach (var saleItem in itemActivities)
            {
                // The existing summary is kept so that the fields listed below, such as accounts,
                // active state and quantity on hand, win over the shared summary.
                var defaultSummaryInfo = saleItem.ItemSummary;

                // The shared summary supplies every other field. The six fields set below come
                // from the activity's own summary.
                saleItem.ItemSummary = new RptItemSummary(summaries[saleItem.Id])
                {
                    IsActive = defaultSummaryInfo.IsActive,
                    IncomeAccountId = defaultSummaryInfo.IncomeAccountId,
                    AssetAccountId = defaultSummaryInfo.AssetAccountId,
                    CostOfSalesAccountId = defaultSummaryInfo.CostOfSalesAccountId,
                    ExpenseAccountId = defaultSummaryInfo.ExpenseAccountId,
                    QuantityOnHand = defaultSummaryInfo.QuantityOnHand
                };
            }
        }

        /// <summary>
        /// Holds one event's item together with the amount, cost of sales and unit count marked as
        /// excluded for it.
        /// </summary>
        internal class ItemAnalyseSalesHelper
        {
            public int EventId { get; set; }

            /// <summary>
            /// Nullable, so an event row can have no item.
            /// </summary>
            public int? ItemId { get; set; }

            public decimal ExcludedAmount { get; set; }

            public decimal ExcludedCos { get; set; }

            public decimal ExcludedUnitCount { get; set; }
        }
        #endregion
    }
}
