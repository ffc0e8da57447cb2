/*
 * Builds the count sheet query, with one row per pair of inventoried item and location where the
 * item has an item-location record. Inventory pools for that same pair are left-joined, so a pair
 * with no pools still appears. The caller gives a row filter, applied before grouping, and a group
 * filter, applied after it. The quantity, location on-hand and units columns come from projection
 * helpers of the partial class.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public partial class InventoryCountSheetRepository
    {
        /// <summary>
        /// Each inventoried item at each location it is kept at, with the quantities of its pools
        /// there and its units, grouped by item and location.
        /// </summary>
        private DynamicQuery<RptInventoryCountSheet> CreateQuery(IPredicate where, IPredicate having)
        {
            var qf = new QueryFactory();
            // The pool join matches both item and location, so only the pools at that location
            // meet each pair. Grouping by item and location merges a pair's several pool rows into
            // one. The purchased and sold item joins are left joins, so an item with neither still
            // appears.
            return qf.Create()
                .From(qf.InventoriedItem
                    .InnerJoin(qf.Item).On(InventoriedItemFields.ItemId == ItemFields.RecordId)
                    .InnerJoin(qf.ItemLocation).On(ItemLocationFields.ItemId == ItemFields.RecordId)
                    .InnerJoin(qf.Location).On(ItemLocationFields.LocationId == LocationFields.RecordId)
                    .LeftJoin(qf.InventoryPool).On(InventoryPoolFields.ItemId == ItemFields.RecordId & InventoryPoolFields.LocationId == LocationFields.RecordId)
                    .LeftJoin(qf.PurchasedItem).On(PurchasedItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(qf.SoldItem).On(SoldItemFields.RecordId == ItemFields.RecordId))
                .Where(where)
                .GroupBy(ItemFields.RecordId, LocationFields.RecordId)
                .Having(having)
                .Select(ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName, LocationFields.RecordId, LocationFields.Identifier, LocationFields.Name,
                    CreateQuantityOnHandProjection(), CreateLocationOnHandProjection(), CreateUnitsProjection())
                .WithProjector(f => new RptInventoryCountSheet
                {
                    ItemId = f.Get<int>(0),
                    ItemNumber = f.Get<string>(1),
                    ItemName = f.Get<string>(2),
                    LocationId = f.Get<int>(3),
                    LocationIdentifier = f.Get<string>(4),
                    LocationName = f.Get<string>(5),
                    QuantityOnHand = f.Get<decimal>(6),
                    LocationOnHand = f.Get<decimal>(7),
                    Units = f.Get<string>(8)
                });
        }
    }
}
