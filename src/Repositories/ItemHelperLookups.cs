using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Base;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Base;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// The lookups of an item summary and the items' average costs. Each reads the items that
    /// itemIdQuery or the ids select, or every item when the query is null.
    /// </summary>
    static partial class ItemHelper
    {
        /// <summary>
        /// Every item with its sold, purchased and inventoried parts where it has them.
        /// </summary>
        internal static IJoinOperand ItemsWithParts(QueryFactory factory)
        {
            return factory.Item
                .LeftJoin(factory.SoldItem).On(SoldItemFields.RecordId == ItemFields.RecordId)
                .LeftJoin(factory.PurchasedItem).On(PurchasedItemFields.RecordId == ItemFields.RecordId)
                .LeftJoin(factory.InventoriedItem).On(InventoriedItemFields.RecordId == ItemFields.RecordId);
        }

        /// <summary>
        /// Item id, then list index 0..2, to the value chosen in that item list.
        /// </summary>
        public static IDictionary<int, Dictionary<int, string>> GetItemCustomListValues(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> itemIdQuery)
        {
            return GetItemCustomListValues(adapter, factory, itemIdQuery == null ? null : InventoryCustomListValueFields.ItemId.In(itemIdQuery));
        }

        public static IDictionary<int, Dictionary<int, string>> GetItemCustomListValuesByIds(IDataAccessAdapter adapter, QueryFactory factory, IList<int> itemIds)
        {
            return GetItemCustomListValues(adapter, factory, InventoryCustomListValueFields.ItemId.In(itemIds));
        }

        /// <summary>
        /// Item id, then field index 0..2, to the item's value of that custom field.
        /// </summary>
        public static IDictionary<int, Dictionary<int, string>> GetItemCustomFields(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> itemIdQuery)
        {
            return GetItemCustomFields(adapter, factory, itemIdQuery == null ? null : ItemCustomFieldFields.ItemId.In(itemIdQuery));
        }

        public static IDictionary<int, Dictionary<int, string>> GetItemCustomFieldsByIds(IDataAccessAdapter adapter, QueryFactory factory, IList<int> itemIds)
        {
            return GetItemCustomFields(adapter, factory, ItemCustomFieldFields.ItemId.In(itemIds));
        }

        /// <summary>
        /// The summaries, with custom lists and fields, of the items that an item analysis filter
        /// keeps: those listed (all when none are) that have the filter group's list values.
        /// </summary>
        public static IDictionary<int, IRptItemSummary> GetItemSummary(IDataAccessAdapter adapter, QueryFactory factory, RfItemAnalyseBaseFilterProperties filter)
        {
            var itemIdQuery = factory.Create()
                .From(factory.Item.JoinFilter(filter, factory))
                .Where(filter.GetQueryPredicate())
                .Select(ItemFields.RecordId)
                .WithProjector(f => f.Get<int>(0));
            return GetItemSummary(adapter, factory, itemIdQuery, new ItemSummaryOptions { IncludeCustomListValue = true, IncludeCustomFieldValue = true });
        }

        /// <summary>
        /// Each item's value on hand over its quantity on hand; an item with none on hand costs 0.
        /// </summary>
        public static IDictionary<int, decimal> GetOverallAverageCost(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> itemIdQuery = null)
        {
            var query = factory.Item.Where(itemIdQuery == null ? null : ItemFields.RecordId.In(itemIdQuery))
                .Select(ItemFields.RecordId, ItemFields.QuantityOnHand, ItemFields.ValueOnHand)
                .WithProjector(f => new { Id = f.Get<int>(0), Quantity = f.Get<decimal>(1), Value = f.Get<decimal>(2) });
            return adapter.FetchQuery(query).ToDictionary(i => i.Id, i => i.Quantity == decimal.Zero ? decimal.Zero : i.Value / i.Quantity);
        }

        private static IDictionary<int, Dictionary<int, string>> GetItemCustomListValues(IDataAccessAdapter adapter, QueryFactory factory, IPredicate itemFilter)
        {
            var query = factory.Create()
                .From(factory.InventoryCustomListValue
                    .InnerJoin(factory.CustomListValue)
                    .On(InventoryCustomListValueFields.CustomListValueId == CustomListValueFields.RecordId)
                    .InnerJoin(factory.CustomList)
                    .On(CustomListValueFields.CustomListRecordId == CustomListFields.RecordId))
                .Where(new PredicateExpression(CustomListFields.ListType == CustomListType.Item).AddWithAnd(itemFilter))
                .Select(InventoryCustomListValueFields.ItemId, CustomListFields.ListIndex, CustomListValueFields.Value)
                .WithProjector(f => new { ItemId = f.Get<int>(0), Index = f.Get<int>(1), Value = f.Get<string>(2) });
            return adapter.FetchQuery(query).GroupBy(v => v.ItemId).ToDictionary(g => g.Key, g => g.ToDictionary(v => v.Index, v => v.Value));
        }

        private static IDictionary<int, Dictionary<int, string>> GetItemCustomFields(IDataAccessAdapter adapter, QueryFactory factory, IPredicate itemFilter)
        {
            var query = factory.Create()
                .Where(itemFilter)
                .Select(ItemCustomFieldFields.ItemId, ItemCustomFieldFields.FieldIndex, ItemCustomFieldFields.Value)
                .WithProjector(f => new { ItemId = f.Get<int>(0), Index = f.Get<int>(1), Value = f.Get<string>(2) });
            return adapter.FetchQuery(query).GroupBy(v => v.ItemId).ToDictionary(g => g.Key, g => g.ToDictionary(v => v.Index, v => v.Value));
        }
    }
}
