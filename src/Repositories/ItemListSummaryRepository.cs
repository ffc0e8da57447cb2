/*
 * Builds the item list summary report, one row per item and location. A single query left-joins
 * each item to its purchased, sold and inventoried parts and to its stocking locations. The
 * filter's item and supplier predicates are applied in the database. The fetched rows are grouped
 * in memory on an item-and-location key with quantities summed. They are then given custom list
 * values, sorted, passed through the filter's in-memory expression and materialized before the
 * adapter is disposed.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    public class ItemListSummaryRepository
    {
        /// <summary>
        /// Each item that the filter keeps, once per location it is stocked at (or once at no
        /// location), with its kinds, supplier, quantity on hand there and custom list values.
        /// </summary>
        public static IEnumerable<IRptItemListSummary> GetItemListSummary(IAdapterContext context, RptItemListSummaryFilterProperties filter)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // Left joins keep an item that has no part record or no location: those ids and
                // columns come back null, and the item yields a row with no location. A non-null
                // part id sets the matching IsBought, IsSold or IsInventoried flag. The
                // projector's Group pairs the item id with the nullable location id, and columns
                // are read by their position in the Select list.
                var query = factory.Create()
                    .From(factory.Item
                        .LeftJoin(factory.PurchasedItem).On(PurchasedItemFields.RecordId == ItemFields.RecordId)
                        .LeftJoin(factory.SoldItem).On(SoldItemFields.RecordId == ItemFields.RecordId)
                        .LeftJoin(factory.InventoriedItem).On(InventoriedItemFields.RecordId == ItemFields.RecordId)
                        .LeftJoin(factory.ItemLocation).On(ItemLocationFields.ItemId == ItemFields.RecordId)
                        .LeftJoin(factory.Location).On(ItemLocationFields.LocationId == LocationFields.RecordId))
                    .Where(new PredicateExpression(filter.GetItemPredicate()).AddWithAnd(filter.GetSupplierPredicate()))
                    .Select(ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName, ItemFields.IsActive, PurchasedItemFields.RecordId, SoldItemFields.RecordId,
                        InventoriedItemFields.RecordId, PurchasedItemFields.SupplierId, LocationFields.RecordId, LocationFields.Identifier, LocationFields.Name,
                        ItemLocationFields.QuantityOnHand, ItemFields.QuantityOnHand)
                    .WithProjector(f => new
                    {
                        Group = new InventoryGroup { ItemId = f.Get<int>(0), LocationId = f.Get<int?>(8) },
                        Row = new RptItemListSummary
                        {
                            Id = f.Get<int>(0),
                            ItemNumber = f.Get<string>(1),
                            ItemName = f.Get<string>(2),
                            IsActive = f.Get<bool>(3),
                            IsBought = f.Get<int?>(4) != null,
                            IsSold = f.Get<int?>(5) != null,
                            IsInventoried = f.Get<int?>(6) != null,
                            SupplierId = f.Get<int?>(7),
                            Location = ConstructLocation(f.Get<int?>(8), f.Get<string>(9), f.Get<string>(10)),
                            // An item kept at no location has its whole quantity there.
                            QuantityOnHand = f.Get<int?>(8) == null ? f.Get<decimal>(12) : f.Get<decimal>(11)
                        }
                    });
                // Rows with the same item and location id fall into one group through
                // InventoryGroup's Equals and GetHashCode. The group's first row is kept and its
                // quantity is replaced by the group's total. For example, two rows for item 7 at
                // location 2 holding 4 and 6 become one row with 10.
                var rows = adapter.FetchQuery(query)
                    .GroupBy(r => r.Group)
                    .Select(g =>
                    {
                        var row = g.First().Row;
                        row.QuantityOnHand = g.Sum(r => r.Row.QuantityOnHand);
                        return row;
                    });
                // Custom list values are attached by item id before the filter's in-memory
                // expression runs. Rows sort by item number, then by location id, with a row that
                // has no location sorting as id 0.
                return rows.ApplyCustomListValues(r => r.Id, CustomListValueLookupHelper.LoadForItems(adapter))
                    .OrderBy(r => r.ItemNumber).ThenBy(r => r.Location == null ? 0 : r.Location.Id)
                    .Where(filter.FilterExpression)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns null when the location id is null, as for an item with no stocking location row;
        /// otherwise identifier and name are copied as given.
        /// </summary>
        private static RptLocation ConstructLocation(int? id, string identifier, string name)
        {
            if (!id.HasValue)
            {
                return null;
            }

            return new RptLocation
            {
                Id = id.Value,
                Identifier = identifier,
                Name = name
            };
        }

        /// <summary>
        /// An inventory group is defined by an item Id and a location Id
        /// </summary>
        private class InventoryGroup
        {
            public int ItemId { get; set; }
            public int? LocationId { get; set; }

            #region Equals and hashcode override

            public override bool Equals(object obj)
            {
                var model = obj as InventoryGroup;

                if (model != null)
                {
                    // Nullable comparison makes two null location ids equal, so all rows of an
                    // item with no location form one group.
                    return model.ItemId == ItemId && model.LocationId == LocationId;
                }

                return false;
            }

            /// <summary>
            /// Only ItemId feeds the hash, which agrees with Equals because equal groups share an
            /// ItemId. The same item at different locations shares a hash, and Equals tells those
            /// apart by LocationId.
            /// </summary>
            public override int GetHashCode()
            {
                return ItemId;
            }

            #endregion
        }

    }
}
