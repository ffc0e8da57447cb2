#nullable enable

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.Report.Services.Entities.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
    public class AutoBuildItemRepository
    {
        public static decimal? CalculateAverageCostForComponent(decimal requiredQuantity, decimal totalQuantity, decimal billedQuantity, decimal billedValue, decimal lastUnitCost, decimal? averageUnitCost)
        {
            // Returns null when total stock on hand cannot cover the required quantity.
            if (totalQuantity < requiredQuantity) return null;

            // Billed stock alone covers the need, so cost is prorated from the billed value.
            if (billedQuantity >= requiredQuantity)
                return CalculateAverageCostFromBilledInventory(requiredQuantity, billedQuantity, billedValue);

            if (billedQuantity <= 0)
                return CalculateAverageCostFromLastCostPrice(requiredQuantity, lastUnitCost);

            // Partly billed: all the billed value is used, and the remainder is priced at the last
            // unit cost. For example, required 10, billed 4 worth 40, and last cost 12 give 40 + 6
            // × 12 = 112.
            return CalculateAverageCostFromBilledAndUnbilledInventory(requiredQuantity, billedQuantity, billedValue, lastUnitCost);
        }

        public static decimal? CalculateAverageCostFromLastCostPrice(decimal requiredQuantity, decimal lastUnitCostExTax)
        {
            return requiredQuantity * lastUnitCostExTax;
        }

        public static decimal? CalculateAverageCostFromBilledAndUnbilledInventory(decimal requiredQuantity, decimal billedQuantity, decimal billedValue, decimal? averageUnitCost)
        {
            // A zero or negative billed value or quantity yields null.
            if (billedValue <= 0) return default;

            if (billedQuantity <= 0) return default;

            var unbilledQuantity = requiredQuantity - billedQuantity;
            return billedValue + (unbilledQuantity * averageUnitCost);
        }

        public static decimal? CalculateAverageCostFromBilledInventory(decimal requiredQuantity, decimal billedQuantity, decimal billedValue)
        {
            if (billedValue <= 0) return default;

            if (billedQuantity <= 0) return default;

            // Required 3 from billed 10 worth 50 gives 3 × 50 / 10 = 15.
            return requiredQuantity * billedValue / billedQuantity;
        }
    }
}
