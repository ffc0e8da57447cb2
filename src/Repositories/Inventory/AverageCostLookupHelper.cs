using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Utilities;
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
        /// Yields 0 when current value and the on-hand rounded to 6 decimals are both 0; value
        /// divided by on-hand when value is at least 0 and rounded on-hand is above 0; null
        /// otherwise, e.g. for negative stock or negative value. Rounding keeps a tiny leftover
        /// such as 0.0000001 from being used as a divisor.
        /// </summary>
        private static IExpression CreateAverageCostProjection(IEntityFieldCore onHand)
        {
            // Refers to CurrentValue in the outer query aliased "t", so the projection only works
            // when nested under that alias.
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
            return Functions.Coalesce(SoldItemFields.NumberItemsPerSellingUnit, 1);
        }

        private static IEntityFieldCore CreateOnHandProjection()
        {
            return Functions.Coalesce(InventoryPoolFields.Quantity.Sum(), 0);
        }

        /// <summary>
        /// Average-cost pools are already in the item's purchase value; only non-average pools add
        /// actual cost times quantity. The IIF nulls leave average pools out of the sum, and the
        /// coalesce gives 0 when no other pool exists.
        /// </summary>
        private static IExpression CreateCurrentValueProjection()
        {
            return InventoriedItemFields.CurrentValueOnHandForPurchases +
                Functions.Coalesce(
                    CreateActualCostFromNonAverageCostPoolsProjection().Mul(CreateQuantityFromNonAverageCostPoolsProjection()).Sum(),
                    0);
        }

        private static IExpression CreateActualCostFromNonAverageCostPoolsProjection()
        {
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
        /// Lazy: nothing is written until the sequence is enumerated, and rows without an entry
        /// pass through unchanged. In selling units the cost is multiplied by items per selling
        /// unit, e.g. 2.50 with 12 per unit gives 30.00; a null cost stays null.
        /// </summary>
        public static IEnumerable<T> ApplyAverageCostValues<T>(this IEnumerable<T> seq, bool averageCostInSellingUnit, System.Func<T, int> idSelector, IDictionary<int, ItemAverageCostValues> averageCostValues) where T : class, IHaveAverageCost
        {
            foreach (var row in seq)
            {
                ItemAverageCostValues values;
                if (averageCostValues.TryGetValue(idSelector(row), out values))
                {
                    var row1 = (IHaveAverageCost) row;

                    var averageCost = !averageCostInSellingUnit
                                          ? values.AverageCost
                                          : values.AverageCost != null
                                                ? values.AverageCost.Value * values.ItemsPerSellingUnit
                                                : (decimal?) null;
                    row1.AverageCost = averageCost;
                    row.OnHand = values.OnHand;
                }
                yield return row;
            }
        }
    }

    public class ItemAverageCostValues
    {
        public int ItemId { get; set; }
        public decimal OnHand { get; set; }
        public decimal? AverageCost { get; set; }
        public decimal ItemsPerSellingUnit { get; set; }
    }
}
