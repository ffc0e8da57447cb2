/*
 * Builds the inventory count sheet report. Rows are fetched with filters on location, inactive
 * items, hidden locations and zero quantities, and can be limited to a list of item ids. They are
 * then filtered in memory by custom list values. GetInventoryCountSheet drives the flow:
 * PerformQuery gets a query function from CreateItemIdPageableQuery and calls it once with no ids,
 * or once per page of ids. The combined rows are then numbered and their on-hand figures rounded
 * to six decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using VALNEVIK.Huxley.Utilities.Collections;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public partial class InventoryCountSheetRepository
    {
        public IEnumerable<IRptInventoryCountSheet> GetInventoryCountSheet(IAdapterContext context, RfInventoryCountSheetFilterProperties filterProperties)
        {
            if (filterProperties == null)
                throw new ArgumentNullException("filterProperties");

            // PerformQuery materializes the rows with ToList, so they stay usable after the
            // adapter is disposed at the end of this block.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var items = this.PerformQuery(adapter, filterProperties);
                // Gives each row an Id taken from the index Autonumber passes to the lambda, so
                // rows are numbered in list order.
                items.Autonumber((x,i) => x.Id = i);

                // This is when huxley have been imported average cost that could end up to be not rounded
                RoundOnHandValues(items);
                
                return items;
            }
        }

        private List<RptInventoryCountSheet> PerformQuery(HuxleyAdapter adapter, RfInventoryCountSheetFilterProperties filterProperties)
        {
            var queryFactory = CreateItemIdPageableQuery(filterProperties, adapter);

            // With no item ids, the query runs once with no item restriction and covers every item
            // that passes the other filters.
            if (filterProperties.ItemIds == null || !filterProperties.ItemIds.Any())
                return queryFactory(null).ToList();

            // Ids are sent in pages sized by adapter.ParameterBlockSize. One query runs per page,
            // and the rows are joined in page order.
            return filterProperties.ItemIds
                .Split(adapter.ParameterBlockSize)
                .SelectMany(itemIdsPage => queryFactory(itemIdsPage), (itemIdsPage, row) => row)
                .ToList();
        }

        /// <summary>
        /// The predicates and the custom list lookup are built once here, and every page the
        /// returned function runs shares them.
        /// </summary>
        private Func<IEnumerable<int>, IEnumerable<RptInventoryCountSheet>> CreateItemIdPageableQuery(RfInventoryCountSheetFilterProperties properties, HuxleyAdapter adapter)
        {
            var wherePredicate = new PredicateExpression();
            // The zero-quantity test goes in HAVING because it compares the summed pool quantity,
            // which a WHERE clause cannot reference.
            var havingPredicate = new PredicateExpression();

            if (properties.LocationIds != null && properties.LocationIds.Any())
            {
                wherePredicate.AddWithAnd(InPredicateProducers.In(LocationFields.RecordId, properties.LocationIds));
            }

            if (!properties.IncludeZeroQuantities)
            {
                havingPredicate.AddWithAnd(GreaterThanOpPredicateProducers.GreaterThan(CreateQuantityOnHandProjection(), 0));
            }

            if (!properties.IncludeInactiveItems)
            {
                wherePredicate.AddWithAnd(ItemFields.IsInactive == false);
            }

            if (!properties.IncludeInactiveLocations)
            {
                wherePredicate.AddWithAnd(LocationFields.IsVisible == true);
            }

          // These filters run in memory after each fetch, and a row is kept only if every one
          // passes. With no filters, All is true and every row is kept.
          var customListFilterPredicates = CustomListValueLookupHelper.CreateFilterPredicates<RptInventoryCountSheet>(properties.ItemFilterGroup);
   
            var itemCustomListValuesLookup = CustomListValueLookupHelper.LoadForItems(adapter);

            return itemIds =>
            {
                // A null or empty page leaves only the shared where-predicate, with no restriction
                // on item id.
                IPredicate predicate = wherePredicate;
                if (itemIds != null && itemIds.Any())
                {
                    predicate = wherePredicate.And(InPredicateProducers.In(ItemFields.RecordId, itemIds));
                }

              // Custom list values are attached to each fetched row first. Then rows failing any
              // custom list filter are dropped.
              return
                  adapter.FetchQuery(CreateQuery(predicate, havingPredicate))
                         .ApplyCustomListValues(r => r.ItemId, itemCustomListValuesLookup)
                         .Where(r => customListFilterPredicates.All(p => p(r)));
            };
        }


        #region ExpressionHelpers

        /// <summary>
        /// A missing pool quantity counts as 0 before summing, so an item with no pools sums to 0
        /// rather than null. This same sum is what the HAVING filter compares against 0.
        /// </summary>
        private IEntityFieldCore CreateQuantityOnHandProjection()
        {
            IExpression fieldProjection = Functions.Coalesce(InventoryPoolFields.Quantity, Functions.Constant(0));
            return fieldProjection.Sum().As("QuantityOnHand");
        }

        /// <summary>
        /// Gives the same coalesced sum of pool quantities as QuantityOnHand, under the alias
        /// LocationOnHand.
        /// </summary>
        private IEntityFieldCore CreateLocationOnHandProjection()
        {
            IExpression fieldProjection = Functions.Coalesce(InventoryPoolFields.Quantity, Functions.Constant(0));
            return fieldProjection.Sum().As("LocationOnHand");
        }

        private IEntityFieldCore CreateUnitsProjection()
        {
            /*
             * For grouping queries, LLBLGen forces the select projections to be either 
             * an aggregated value or a field with the binary format. If the same field with
             * binary format is used for different queries with different select projections,
             * unexpected error will occur: "Column values are conflicting".
             *
             * To overcome this LLBLGen issue, the buying and selling UOM have to be coalesced,
             * or else it will not work.
             */
            IEntityField2 fieldProjection = Functions.Coalesce(PurchasedItemFields.BuyingUnitOfMeasure, Functions.Coalesce(SoldItemFields.SellingUnitOfMeasure, String.Empty));
            // The buying unit is used first, then the selling unit. With neither set, Units is an
            // empty string.
            return fieldProjection.As("Units");
        }

        #endregion

        /// <summary>
        /// Rounds both on-hand figures of each row to 6 decimals in place, so 2.00000049 becomes 2.
        /// </summary>
        public void RoundOnHandValues(IEnumerable<RptInventoryCountSheet> list)
        {
            foreach(var item in list)
            {
                item.QuantityOnHand = RoundingUtility.Round(item.QuantityOnHand, 6);
                item.LocationOnHand = RoundingUtility.Round(item.LocationOnHand, 6);
            }
        }

    }
}
