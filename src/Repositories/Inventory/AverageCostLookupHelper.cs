/*
 * Loads each item's quantity on hand, average cost and items per selling unit in one database
 * query, keyed by item id, and copies these figures onto report rows. Load runs a two-level query.
 * An inner query grouped per item builds the OnHand and CurrentValue aggregates, and an outer
 * query over that derived table divides one by the other. ApplyAverageCostValues then takes the
 * dictionary Load returns and can scale each cost to selling units.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public static class ItemAverageCostLookupHelper
    {
        /// <summary>
        /// Every item's quantity on hand, its average cost (the current value over the quantity, 0
        /// when both are 0 and none when no value is kept) and its items per selling unit.
        /// </summary>
        public static IDictionary<int, ItemAverageCostValues> Load(HuxleyAdapter adapter)
        {
            // The left joins keep every item, even one with no inventoried, sold or pool rows.
            // Grouping by item id gives one row per item, so the keys ToDictionary builds at the
            // end are unique.
            var factory = new QueryFactory();
            var perItem = factory.Create()
                .From(factory.Item
                    .LeftJoin(factory.InventoriedItem).On(InventoriedItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(factory.SoldItem).On(SoldItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(factory.InventoryPool).On(InventoryPoolFields.ItemId == ItemFields.RecordId))
                .GroupBy(ItemFields.RecordId)
                .Select(ItemFields.RecordId.As("ItemId"), CreateOnHandProjection().As("OnHand"), CreateCurrentValueProjection().As("CurrentValue"),
                    CreateItemsPerSellingUnitProjection().As("ItemsPerSellingUnit"));
            // The average cost is computed in an outer query over derived table t because it must
            // refer to the OnHand and CurrentValue aliases, and a SELECT list cannot reuse its own
            // aliases. The "t" given here must match the As("t") on the inner query.
            var onHand = new EntityField2("OnHand", "t", typeof(decimal));
            var query = factory.Create()
                .From(perItem.As("t"))
                .Select(new EntityField2("ItemId", "t", typeof(int)), onHand, CreateAverageCostProjection(onHand), new EntityField2("ItemsPerSellingUnit", "t", typeof(decimal)))
                .WithProjector(f => new ItemAverageCostValues
                {
                    ItemId = f.Get<int>(0),
                    OnHand = f.Get<decimal>(1),
                    AverageCost = f.Get<decimal?>(2),
                    ItemsPerSellingUnit = f.Get<decimal>(3)
                });
            return adapter.FetchQuery(query).ToDictionary(v => v.ItemId);
        }

        /// <summary>
        /// Both tests use on-hand rounded to 6 places, but the division uses the unrounded value.
        /// With CurrentValue 50 and OnHand 4 the result is 12.5. CurrentValue 0 with OnHand
        /// 0.0000001 rounds to zero and gives 0. CurrentValue 0 with OnHand 4 gives 0/4 = 0. A
        /// negative value, a negative on-hand, a positive value over zero stock, or a null
        /// CurrentValue all give null.
        /// </summary>
        private static IExpression CreateAverageCostProjection(IEntityFieldCore onHand)
        {
            var currentValue = new EntityField2("CurrentValue", "t", typeof(decimal)); // t = topmost alias
            return Functions.IIF(
                PredicateExtensionMethods.And(
                    EqualOpPredicateProducers.Equal(currentValue, 0),
                    EqualOpPredicateProducers.Equal(MoreFunctions.Round(new Expression(onHand), Functions.Constant(6)), 0)),
                0,
                Functions.IIF(
                    PredicateExtensionMethods.And(
                        GreaterEqualOpPredicateProducers.GreaterEqual(currentValue, 0),
                        GreaterThanOpPredicateProducers.GreaterThan(MoreFunctions.Round(new Expression(onHand), Functions.Constant(6)), 0)),
                    currentValue / onHand,
                    null));
        }

        private static IEntityFieldCore CreateItemsPerSellingUnitProjection()
        {
            // An item with no sold-item row, or with no count set, counts as 1 item per selling
            // unit, so scaling to selling units leaves its cost unchanged.
            return Functions.Coalesce(SoldItemFields.NumberItemsPerSellingUnit, 1);
        }

        private static IEntityFieldCore CreateOnHandProjection()
        {
            // The SUM over an item with no pool rows is null after the left join; this turns it
            // into 0.
            return Functions.Coalesce(InventoryPoolFields.Quantity.Sum(), 0);
        }

        private static IExpression CreateCurrentValueProjection()
        {
            // Adds the base value to the sum of actual cost times quantity over pools that are not
            // cost-average. For example, pools with cost 2 × quantity 3 and cost 4 × quantity 1
            // add 10. If the item has no such pools, the sum is null and Coalesce makes it 0.
            return InventoriedItemFields.CurrentValueOnHandForPurchases +
                Functions.Coalesce(
                    CreateActualCostFromNonAverageCostPoolsProjection().Mul(CreateQuantityFromNonAverageCostPoolsProjection()).Sum(),
                    0);
        }

        private static IExpression CreateActualCostFromNonAverageCostPoolsProjection()
        {
            // Cost-average pools yield null here, so their product with the quantity is null and
            // SUM skips them.
            return Functions.IIF(
                InventoryPoolFields.Type != InventoryPoolType.CostAverage,
                InventoryPoolFields.ActualCost,
                null);
        }

        private static IExpression CreateQuantityFromNonAverageCostPoolsProjection()
        {
            return Functions.IIF(
                InventoryPoolFields.Type != InventoryPoolType.CostAverage,
                InventoryPoolFields.Quantity,
                null);
        }

        /// <summary>
        /// This is a lazy iterator, so nothing is assigned until the result is enumerated, and each
        /// enumeration assigns again. Rows whose id has no entry in the dictionary pass through
        /// unchanged. Rows that match are changed in place.
        /// </summary>
        public static IEnumerable<T> ApplyAverageCostValues<T>(this IEnumerable<T> seq, bool averageCostInSellingUnit, System.Func<T, int> idSelector, IDictionary<int, ItemAverageCostValues> averageCostValues) where T : class, IHaveAverageCost
        {
            foreach (var row in seq)
            {
                ItemAverageCostValues values;
                if (averageCostValues.TryGetValue(idSelector(row), out values))
                {
                    // In selling units the per-item cost is multiplied by the items per selling
                    // unit, so 2.5 × 12 = 30. A null cost stays null in both modes.
                    var averageCost = !averageCostInSellingUnit
                                          ? values.AverageCost
                                          : values.AverageCost != null
                                                ? values.AverageCost.Value * values.ItemsPerSellingUnit
                                                : (decimal?) null;
                    row.AverageCost = averageCost;
                    row.OnHand = values.OnHand;
                }
                yield return row;
            }
        }
    }

    /// <summary>
    /// Holds one item's figures as Load produces them. AverageCost is null whenever the outer query
    /// cannot derive it.
    /// </summary>
    public class ItemAverageCostValues
    {
        public int ItemId { get; set; }
        public decimal OnHand { get; set; }
        public decimal? AverageCost { get; set; }
        public decimal ItemsPerSellingUnit { get; set; }
    }
}
