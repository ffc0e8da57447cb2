/*
 * Builds the rows of the item purchases report in a summary form and a detail form. Each public
 * method checks the filter and opens an adapter on the context's connection. It then calls
 * PerformQuery, which splits the requested item ids into pages. For each page it runs one query
 * per builder chosen by the status filter, adds custom list values and average costs to the rows,
 * and filters the rows in memory. The summary path then folds rows that share item, supplier and
 * location into one row, and both paths number the rows last.
 */
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using VALNEVIK.Huxley.Report.Services.Repositories.Inventory;
using VALNEVIK.Huxley.Utilities.Collections;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    /// <summary>
    /// Repository for Item Purchases report.
    /// </summary>
    public class ItemPurchasesRepository
    {
        /// <summary>
        /// The merge runs before Autonumber, so Ids go only to the rows that remain after merging.
        /// </summary>
        public IEnumerable<IRptItemPurchasesSummary> GetItemPurchasesSummary(IAdapterContext context, RfItemPurchasesFilterProperties filterProperties)
        {
            if (filterProperties == null)
            {
                throw new ArgumentNullException("filterProperties");
            }

            // PerformQuery ends in ToList, so the lazy per-page queries run here, before the using
            // block disposes the adapter.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var results = PerformQuery<RptItemPurchasesSummary>(qf => qf.CreateSummaryEventQuery, filterProperties, adapter);

                MergePurchaseEventsOrderAndQuotes(results);
                
                results.Autonumber((r, i) => r.Id = i);
                return results;
            }
        }

        /// <summary>
        /// Detail rows are not merged, so event, order and quote rows stay separate.
        /// </summary>
        public IEnumerable<IRptItemPurchasesDetail> GetItemPurchasesDetail(IAdapterContext context, RfItemPurchasesFilterProperties filterProperties)
        {
            if (filterProperties == null)
            {
                throw new ArgumentNullException("filterProperties");
            }

            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var results = PerformQuery<RptItemPurchasesDetail>(qf => qf.CreateDetailEventQuery, filterProperties, adapter);

                results.Autonumber((r, i) => r.Id = i);
                return results;
            }
        }

        /// <summary>
        /// The query argument picks which builder method makes the query. Because
        /// RptItemPurchasesDetail is passed as TItemPurchases, it must derive from the summary
        /// type, which lets both reports share this pipeline.
        /// </summary>
        private List<TItemPurchases> PerformQuery<TItemPurchases>(Func<ItemPurchaseQueryBuilder, Func<IPredicate, DynamicQuery<TItemPurchases>>> query, RfItemPurchasesFilterProperties filterProperties, HuxleyAdapter adapter)
            where TItemPurchases : RptItemPurchasesSummary
        {
            var queryFactory = CreateItemIdPageableQuery(query, filterProperties, adapter);
            var itemIds = filterProperties.ItemIds;
            if (itemIds == null || !itemIds.Any())
            {
                // With no item ids there is one call with null. ExtendPredicateWithItemIdFilter
                // then leaves the status predicates unchanged.
                return queryFactory(null).ToList();
            }

            // Each page of ids from Split gets its own round of queries, and the rows from all
            // pages are joined into one list.
            return itemIds.Split(adapter.ParameterBlockSize).SelectMany(itemIdsPage => queryFactory(itemIdsPage), (itemIdsPage, row) => row).ToList();
        }

        private Func<IEnumerable<int>, IEnumerable<TItemPurchases>> CreateItemIdPageableQuery<TItemPurchases>(Func<ItemPurchaseQueryBuilder, Func<IPredicate, DynamicQuery<TItemPurchases>>> query, RfItemPurchasesFilterProperties properties, HuxleyAdapter adapter) where TItemPurchases : RptItemPurchasesSummary
        {
            // ToArray is needed because GetQueryBuilders is an iterator and would otherwise create
            // new builders on each enumeration. Materialising it keeps the builders and their
            // predicates paired by position for every page.
            var voucherQueryBuilders = GetQueryBuilders(properties.Status).ToArray();
            var predicates = voucherQueryBuilders.Select(q => q.CreateWherePredicate(properties)).ToArray();

            var customListFilterPredicates = CustomListValueLookupHelper.CreateFilterPredicates<RptItemPurchasesSummary>(properties.ItemFilterGroup);
            // The lookups are loaded once per report call and shared by every page.
            var itemCustomListValuesLookup = CustomListValueLookupHelper.LoadForItems(adapter);
            var averageCostValuesLookup = ItemAverageCostLookupHelper.Load(adapter);

            // Returns a lazy query per page of item ids. The status predicates are built once, and
            // each call only adds the item id filter. The fetched rows get their items' custom list
            // values and average costs; custom list filters then run on them in memory, so every
            // one of them must match for a row to be kept.
            return itemIds => voucherQueryBuilders.Zip(predicates.Select(p => ExtendPredicateWithItemIdFilter(p, itemIds)), (qf, p) => query(qf)(p)).SelectMany(q => adapter.FetchQuery(q))
                .ApplyCustomListValues(r => r.ItemId, itemCustomListValuesLookup)
                .ApplyAverageCostValues(false, r => r.ItemId, averageCostValuesLookup)
                .Where(r => customListFilterPredicates.All(p => p(r)));
        }

        /// <summary>
        /// AllPurchases yields all three builders, so each page runs three queries. Ordered yields
        /// only the order builder. A status that matches no branch yields no builders, and the
        /// report is then empty.
        /// </summary>
        private IEnumerable<ItemPurchaseQueryBuilder> GetQueryBuilders(PurchaseReportStatus status)
        {
            // Invoiced, received, shipped and recommitted purchases all come from the event
            // builder, and so do unpaid, paid and partial bills, which it filters on. AllPurchases
            // also adds the order and quote builders.
            if (status == PurchaseReportStatus.AllPurchases || status == PurchaseReportStatus.Invoiced || status == PurchaseReportStatus.Received || status == PurchaseReportStatus.Shipped || status == PurchaseReportStatus.Recommitted
                || status == PurchaseReportStatus.Unpaid || status == PurchaseReportStatus.Paid || status == PurchaseReportStatus.Partial)
            {
                yield return new ItemPurchaseEventQueryBuilder();
            }

            if (status == PurchaseReportStatus.AllPurchases || status == PurchaseReportStatus.Ordered)
            {
                yield return new ItemPurchaseOrderQueryBuilder();
            }

            if (status == PurchaseReportStatus.AllPurchases || status == PurchaseReportStatus.Quoted)
            {
                yield return new ItemPurchaseQuoteQueryBuilder();
            }
        }

        private IPredicateExpression ExtendPredicateWithItemIdFilter(IPredicateExpression predicate, IEnumerable<int> itemIds)
        {
            // Null or empty ids leave the predicate as it is. Otherwise an IN filter on the item
            // record id is ANDed onto it.
            if (itemIds == null || !itemIds.Any())
            {
                return predicate;
            }

            return predicate.And(ItemFields.RecordId.In(itemIds));
        }

        /// <summary>
        /// Rows are grouped by item, supplier and location. In each group the first row takes the
        /// summed quantity and amount and keeps its other fields. For example, three rows for one
        /// item, supplier and location with quantities 4, 6 and 1 become one row with quantity 11.
        /// </summary>
        private void MergePurchaseEventsOrderAndQuotes(ICollection<RptItemPurchasesSummary> results)
        {
            var itemsSuppliedByLocation = results.GroupBy(row => new { row.ItemId, row.SupplierId, row.LocationId });
            var newlyMergedRows = new List<RptItemPurchasesSummary>();

            foreach (var itemsGroup in itemsSuppliedByLocation)
            {
                var newQty = itemsGroup.Sum(r => r.Quantity);
                var newAmount = itemsGroup.Sum(r => r.PurchaseAmount);

                var firstRow = itemsGroup.First();

                firstRow.Quantity = newQty;
                firstRow.PurchaseAmount = newAmount;

                newlyMergedRows.AddRange(itemsGroup.Skip(1));
            }

            // The other rows are removed only after grouping is finished, so results is not
            // changed while it is being grouped.
            foreach (var itemsRow in newlyMergedRows)
            {
                results.Remove(itemsRow);
            }
        }
    }
} 
