/*
 * Builds the items sales history report. Item rows are fetched, given custom list values and
 * filtered by the filter group's custom list predicates. Each item then gets a month-by-month
 * history built from register rows fetched from the filter's start date. When item filters are
 * given, the ids are split into pages of adapter.ParameterBlockSize, one item query and one
 * history query run per page, and the rows are concatenated; otherwise a single unrestricted pass
 * runs. The adapter lives only for the public call, so all results are materialised before it is
 * disposed.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
    using VALNEVIK.Huxley.Report.Services.Repositories.Common;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
 
    using VALNEVIK.Huxley.Utilities.Collections;

    using SD.LLBLGen.Pro.ORMSupportClasses;
    using SD.LLBLGen.Pro.QuerySpec;
    using SD.LLBLGen.Pro.QuerySpec.Adapter;

    public partial class ItemSalesHistoryRepository
    {
        public IEnumerable<Presentation.API.Reporting.Reports.Inventory.Items.IRptItemsSalesHistory> GetItemsSalesHistory(IAdapterContext context, RfItemSalesHistoryFilterProperties filterProperties)
        {
            using(var adapter = new HuxleyAdapter(context.DbConnection))
            {
                // PerformQuery returns lists rather than lazy sequences, so every fetch runs while
                // the adapter is still open inside this using block.
                return PerformQuery(adapter, filterProperties);
            }
        }

        private IEnumerable<RptItemsSalesHistory> PerformQuery(HuxleyAdapter adapter, RfItemSalesHistoryFilterProperties filterProperties)
        {
            var queryFactory = CreateItemIdPageableQuery(adapter, filterProperties);

            // With no item ids, the query factory receives null and builds empty predicates, so
            // items and histories are fetched without any item restriction.
            if(filterProperties.ItemFilters == null || !filterProperties.ItemFilters.Any())
            {
                return queryFactory(null).ToList();
            }

            // Each page from Split runs its own item and history queries, and the rows are
            // flattened in page order. ToList forces every page to run before the adapter is
            // disposed.
            return filterProperties.ItemFilters
                .Split(adapter.ParameterBlockSize)
                .SelectMany(
                    itemIdsPage => queryFactory(itemIdsPage),
                    (itemIdsPage, row) => row)
                .ToList();
        }

        private Func<IEnumerable<int>, IList<RptItemsSalesHistory>> CreateItemIdPageableQuery(HuxleyAdapter adapter, RfItemSalesHistoryFilterProperties filterProperties)
        {
            // The custom list lookup and filter predicates are built once here and shared by every
            // page that the returned function runs.
            var itemCustomListValuesLookup = CustomListValueLookupHelper.LoadForItems(adapter);
            var customListFilterPredicates = CustomListValueLookupHelper.CreateFilterPredicates<RptItemsSalesHistory>(filterProperties.FilterGroup);

            return itemIds =>
            {
                IPredicate itemIdPredicate;
                IPredicate itemRegisterIdPredicate;

                // Both predicates use the same ids, so a page's histories cover exactly that
                // page's items; an empty PredicateExpression adds no condition.
                if(itemIds != null && itemIds.Any())
                {
                    itemIdPredicate = new PredicateExpression(ItemFields.RecordId.In(itemIds));
                    itemRegisterIdPredicate = new PredicateExpression(ItemRegisterFields.ItemId.In(itemIds));
                }
                else
                {
                    itemIdPredicate = new PredicateExpression();
                    itemRegisterIdPredicate = new PredicateExpression();
                }

                // An item is kept only if it passes all custom list predicates; with no
                // predicates, All is true and every item is kept.
                var items = adapter.FetchQuery(CreateItemQuery(itemIdPredicate))
                    .ApplyCustomListValues(r => r.ItemId, itemCustomListValuesLookup)
                    .Where(r => customListFilterPredicates.All(p => p(r)))
                    .ToList();

                var histories = adapter.FetchQuery(CreateSaleHistoryQuery(filterProperties.StartDate, itemRegisterIdPredicate));

                MapItemsToItemRegistry(filterProperties.StartDate, items, histories);

                return items;
            };
        }

        /// <summary>
        /// Gives each item exactly 24 monthly History entries starting at startDate's month. A
        /// fetched register is reused where its month and year match, and an empty RptItemRegister
        /// carrying the item's id is inserted otherwise.
        /// </summary>
        private void MapItemsToItemRegistry(
            DateTime startDate,
            IEnumerable<RptItemsSalesHistory> items,
            IList<RptItemRegister> histories)
        {
            foreach(var item in items)
            {
                item.History = new List<Presentation.API.Reporting.Reports.Inventory.Items.IRptItemRegister>();

                var currentDate = startDate;

                // Registers are consumed in array order, and the cursor only advances on a match
                // with the current month, so each item's registers must be ordered by year then
                // month, at most one per month, for all of them to be placed.
                var itemHistories = histories.Where(
                    h => h.ItemId == item.ItemId).ToArray();

                var currentIndex = 0;

                var currentRegister = itemHistories.Length > 0
                    ? itemHistories[currentIndex]
                    : null;

                // Example: a startDate of 15 Mar 2020 loops while currentDate is before 15 Mar
                // 2022, visiting Mar 2020 through Feb 2022. Only month and year are compared, so
                // the day carried along by AddMonths does not matter.
                while(currentDate < startDate.AddYears(2))
                {
                    if(currentRegister != null
                        && currentRegister.Month == currentDate.Month
                        && currentRegister.Year == currentDate.Year)
                    {
                        item.History.Add(currentRegister);

                        currentIndex++;
                        currentRegister = currentIndex < itemHistories.Length
                            ? itemHistories[currentIndex]
                            : null;
                    }
                    else {
                        item.History.Add(new RptItemRegister {
                            Month = currentDate.Month,
                            Year = currentDate.Year,
                            ItemId = item.ItemId
                        });
                    }

                    currentDate = currentDate.AddMonths(1);
                }
            }
        }
    }
}
