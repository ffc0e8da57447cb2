/*
 * Builds the item sales analysis for a date range. It loads unit costs of sale once, then reads
 * the invoice-source item lines in the range and the historical invoice and credit note lines that
 * the totals exclude, both narrowed by the filter's line predicate. Each item the item predicate
 * keeps is projected into a row whose figures are its line sums less its exclusions.
 * ApplyItemSummaries then swaps in full item summaries while keeping the account and stock fields
 * from the item query, and the filter's row expression is applied last, in memory.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    using SD.LLBLGen.Pro.QuerySpec;
    using SD.LLBLGen.Pro.QuerySpec.Adapter;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.Report.Services.FilterProperties.Sales;

    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.Report.API.Entities;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
    using VALNEVIK.Huxley.Report.Services.Entities;
    using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
    using VALNEVIK.Huxley.PresentationDomain.Reporting;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;

    static class ItemAnalyseSalesRepository
    {
        #region Item Activities

        /// <summary>
        /// Per item that the filter keeps, the sales, cost of sales and units of its sale invoice
        /// and credit note lines in the range, less those of historical sales (which record sales
        /// made before the company file began), with gross profit, percent margin and average cost,
        /// and the item's summary with its custom lists and fields; then the filter's rows only.
        /// </summary>
        public static IEnumerable<IRptItemAnalyseSales> GetItemAnalyseSales(IAdapterContext context, DateTime fromDate, DateTime toDate, RptItemAnalyseSalesFilterProperties filter)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // Shared by the line sums and the exclusion sums, so both price their units from
                // the same costs per document and item.
                var costsOfSale = SaleLines.GetUnitCostsOfSale(adapter, factory);
                var lines = SaleLines.Read(adapter, factory, SaleLines.Invoices(factory), fromDate, toDate, true, filter.GetBusinessLineItemPredicate());
                // Uses the same line predicate as the read above, so that only lines the analysis
                // counted are subtracted.
                var excluded = GetHistoricalSales(adapter, factory, fromDate, toDate, filter.GetBusinessLineItemPredicate(), costsOfSale);

                // The projector reads fields by position, so the order of this Select list must
                // match the indexes used in f.Get.
                var itemQuery = factory.Item.Where(filter.GetItemPredicate())
                    .Select(ItemFields.RecordId, ItemFields.IsActive, ItemFields.IncomeAccountId, ItemFields.AssetAccountId, ItemFields.CostOfSalesAccountId,
                        ItemFields.ExpenseAccountId, ItemFields.QuantityOnHand)
                    .WithProjector(f =>
                    {
                        // Runs for each fetched item and scans the whole in-memory lists of lines
                        // and exclusions for that item's id; items with no lines get zero figures.
                        var itemId = f.Get<int>(0);
                        var sales = lines.Where(l => l.ItemId == itemId).ToList();
                        var exclusions = excluded.Where(e => e.ItemId == itemId).ToList();
                        // Example: lines of 100 and 50 with one excluded historical line of 30
                        // give a TotalSales of 120. A cost of sales of 80 then gives a GrossProfit
                        // of 40 and a PercentMargin of 40 / 120 * 100 = 33.33. With 6 units sold,
                        // AverageCost is 80 / 6 = 13.33.
                        var totalSales = sales.Sum(l => l.Amount) - exclusions.Sum(e => e.ExcludedAmount);
                        var costOfSales = sales.Sum(l => ItemSaleDetailRepository.GetCostOfSale(costsOfSale, l.DocumentId, itemId, l.UnitCount)) - exclusions.Sum(e => e.ExcludedCos);
                        var unitSold = sales.Sum(l => l.UnitCount) - exclusions.Sum(e => e.ExcludedUnitCount);
                        // The zero checks keep PercentMargin and AverageCost at 0 instead of
                        // dividing by zero.
                        return new RptItemAnalyseSales(itemId)
                        {
                            ItemSummary = new RptItemSummary
                            {
                                Id = itemId,
                                IsActive = f.Get<bool>(1),
                                IncomeAccountId = f.Get<int?>(2),
                                AssetAccountId = f.Get<int?>(3),
                                CostOfSalesAccountId = f.Get<int?>(4),
                                ExpenseAccountId = f.Get<int?>(5),
                                QuantityOnHand = f.Get<decimal>(6)
                            },
                            TotalSales = totalSales,
                            CostOfSales = costOfSales,
                            GrossProfit = totalSales - costOfSales,
                            PercentMargin = totalSales == decimal.Zero ? decimal.Zero : (totalSales - costOfSales) / totalSales * 100,
                            UnitSold = unitSold,
                            AverageCost = unitSold == decimal.Zero ? decimal.Zero : costOfSales / unitSold
                        };
                    });
                var rows = adapter.FetchQuery(itemQuery);
                // The summary lookup is asked for exactly the fetched ids, so ApplyItemSummaries
                // can index it by each row's id.
                ApplyItemSummaries(rows, ItemHelper.GetItemSummaryByIds(adapter, factory, rows.Select(r => r.Id),
                    new ItemHelper.ItemSummaryOptions { IncludeCustomListValue = true, IncludeCustomFieldValue = true }));
                // The filter's row expression runs in memory on the finished rows, after totals
                // and summaries are set.
                return rows.Where(filter.FilterExpression).ToList();
            }
        }

        /// <summary>
        /// The item lines of the historical sale invoices and credit notes of the range, which the
        /// analysis leaves out.
        /// </summary>
        private static List<ItemAnalyseSalesHelper> GetHistoricalSales(IDataAccessAdapter adapter, QueryFactory factory, DateTime fromDate, DateTime toDate,
            IPredicate lineFilter, IDictionary<int, Dictionary<int, decimal>> costsOfSale)
        {
            // Joins each line to its event and keeps only item lines of historical customer
            // invoices and credit notes dated on any day from fromDate to toDate. The upper bound
            // is the start of the day after toDate, so a time part on toDate does not cut off that
            // day. The non-null item id test lets the projector read the item id as an int. Each
            // line's excluded cost of sale is priced from costsOfSale by its event, item and unit
            // count.
            var query = factory.Create()
                .From(factory.BusinessEventLine.InnerJoin(factory.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId))
                .Where(new PredicateExpression(BusinessEventFields.IsHistorical == true)
                    .AddWithAnd(BusinessEventFields.Type.In(new[] { BusinessEventOfType.CustomerInvoice, BusinessEventOfType.CustomerCreditNote }))
                    .AddWithAnd(BusinessEventFields.DateOccurred >= fromDate.Date)
                    .AddWithAnd(BusinessEventFields.DateOccurred < toDate.Date.AddDays(1))
                    .AddWithAnd(BusinessEventLineFields.ItemId != null)
                    .AddWithAnd(lineFilter))
                .Select(BusinessEventFields.RecordId, BusinessEventLineFields.ItemId, BusinessEventLineFields.Amount, BusinessEventLineFields.UnitCount)
                .WithProjector(f => new ItemAnalyseSalesHelper
                {
                    EventId = f.Get<int>(0),
                    ItemId = f.Get<int>(1),
                    ExcludedAmount = f.Get<decimal>(2),
                    ExcludedCos = ItemSaleDetailRepository.GetCostOfSale(costsOfSale, f.Get<int>(0), f.Get<int>(1), f.Get<decimal>(3)),
                    ExcludedUnitCount = f.Get<decimal>(3)
                });
            // Materialised while the adapter is still open; GetItemAnalyseSales then picks out the
            // lines for each item.
            return adapter.FetchQuery(query);
        }

        /// <summary>
        /// Replaces each row's summary with a copy of the matching entry in summaries, then
        /// restores the active flag, account ids and quantity on hand taken from the item query. A
        /// row whose id is missing from summaries throws KeyNotFoundException.
        /// </summary>
        internal static void ApplyItemSummaries(IEnumerable<RptItemAnalyseSales> itemActivities, IDictionary<int, IRptItemSummary> summaries)
        {
            foreach (var saleItem in itemActivities)
            {
                // Kept before the property is overwritten, because the copy below takes its
                // account and stock fields from it.
                var defaultSummaryInfo = saleItem.ItemSummary;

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
        /// Holds one excluded historical item line with its amount, cost of sale and unit count,
        /// which GetItemAnalyseSales subtracts from that item's totals.
        /// </summary>
        internal class ItemAnalyseSalesHelper
        {
            public int EventId { get; set; }

            public int? ItemId { get; set; }

            public decimal ExcludedAmount { get; set; }

            public decimal ExcludedCos { get; set; }

            public decimal ExcludedUnitCount { get; set; }
        }
        #endregion
    }
}
