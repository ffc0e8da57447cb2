/*
 * Builds the auto-build report, one row per link between a built item and one of its components.
 * Stock is summed per item across all locations before the adapter opens. All items with parts are
 * then fetched into a dictionary keyed by record id, and each component link resolves both of its
 * ends through that dictionary. Custom values, average costs and tax codes are each loaded once
 * and looked up per row. The cost of each component's required quantity comes from
 * CalculateAverageCostForComponent, which picks one of the three static helpers below.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.Report.Services.Entities.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory.AutoBuildItems
{
    public class AutoBuildItemRepository
    {
        /// <summary>
        /// One row per built item and component, by their numbers: both items with their custom
        /// values, the component's stock at all locations, units, costs, and the cost of the
        /// quantity required, from the billed stock first and then the component's unit cost before
        /// tax (last purchase price, else standard cost, else last price).
        /// </summary>
        public IEnumerable<IRptAutoBuildItem> GetAutoBuildItemList(IAdapterContext context, ComplianceRegion region)
        {
            // IncludeZeroQuantities keeps zero-quantity rows in the summary. Each item's rows are
            // collapsed into one new summary that carries only the summed OnHand, Committed and
            // OnOrder.
            var stocks = AnalyseInventorySummaryRepository.GetAnalyseInventorySummary(context, new RfAnalyseInventorySummaryFilterProperties { IncludeZeroQuantities = true })
                .Cast<RptAnalyseInventorySummary>()
                .GroupBy(s => s.ItemId)
                .ToDictionary(g => g.Key, g => new RptAnalyseInventorySummary { OnHand = g.Sum(s => s.OnHand), Committed = g.Sum(s => s.Committed), OnOrder = g.Sum(s => s.OnOrder) });
            // The final ToList forces the projection while the adapter is still open, so no row is
            // built after it is disposed.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var qf = new QueryFactory();
                // Null numeric columns get defaults here: built quantity and both items-per-unit
                // counts become 1, and costs, reorder quantity and restocking level become 0.
                // ToDictionary throws if a record id appears twice.
                var items = adapter.FetchQuery(qf.Create()
                    .From(ItemHelper.ItemsWithParts(qf))
                    .Select(ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName, ItemFields.ItemDescription, InventoriedItemFields.AutoBuildQuantity,
                        PurchasedItemFields.StandardCost, SoldItemFields.SellingUnitOfMeasure, SoldItemFields.NumberItemsPerSellingUnit, PurchasedItemFields.BuyingUnitOfMeasure,
                        PurchasedItemFields.NumberItemsPerBuyingUnit, PurchasedItemFields.ReorderQuantity, PurchasedItemFields.RestockingLevel, PurchasedItemFields.BuyTaxCodeId,
                        PurchasedItemFields.LastPurchasedPrice, InventoriedItemFields.LastPrice)
                    .WithProjector(f => new
                    {
                        Id = f.Get<int>(0), Number = f.Get<string>(1), Name = f.Get<string>(2), Description = f.Get<string>(3), BuiltQuantity = f.Get<decimal?>(4) ?? 1m,
                        StandardCost = f.Get<decimal?>(5) ?? 0m, SellingUnitOfMeasure = f.Get<string>(6), ItemsPerSellingUnit = f.Get<decimal?>(7) ?? 1m,
                        BuyingUnitOfMeasure = f.Get<string>(8), ItemsPerBuyingUnit = f.Get<decimal?>(9) ?? 1m, ReorderQuantity = f.Get<decimal?>(10) ?? 0m,
                        RestockingLevel = f.Get<decimal?>(11) ?? 0m, BuyTaxCodeId = f.Get<int?>(12), LastPurchasedPrice = f.Get<decimal?>(13) ?? 0m, LastPrice = f.Get<decimal?>(14) ?? 0m
                    }))
                    .ToDictionary(i => i.Id);
                // Both ids are resolved through the items dictionary, so a link whose built or
                // component id is not in that set throws KeyNotFoundException. Quantity is read as
                // a non-nullable decimal.
                var components = adapter.FetchQuery(qf.Create()
                    .Select(AutoBuildComponentFields.ItemId, AutoBuildComponentFields.ComponentItemId, AutoBuildComponentFields.Quantity)
                    .WithProjector(f => new { Built = items[f.Get<int>(0)], Component = items[f.Get<int>(1)], Required = f.Get<decimal>(2) }));
                // customLists is indexed directly below, so it must hold every built and component
                // id. customFields is read with GetValueElseDefault, and its result is
                // null-checked with ?.
                var customLists = CustomListValueLookupHelper.LoadForItems(adapter);
                var customFields = CustomFieldValueLookupHelper.LoadForItems(adapter);
                var averageCosts = ItemAverageCostLookupHelper.Load(adapter);
                var taxCodes = TaxCodeLookupHelper.Load(adapter);

                // Rows are sorted by built item number and then component number. Id is the
                // 1-based position in that order, so the third row gets Id 3.
                return components
                    .OrderBy(c => c.Built.Number).ThenBy(c => c.Component.Number)
                    .Select((c, index) =>
                    {
                        var component = c.Component;
                        // A component with no stock or average-cost entry gets a fresh instance
                        // instead, so the property reads below still have an object.
                        var stock = stocks.GetValueElseDefault(component.Id) ?? new RptAnalyseInventorySummary();
                        var billed = averageCosts.GetValueElseDefault(component.Id) ?? new ItemAverageCostValues();
                        // The last purchase price is converted to its tax-exclusive amount using
                        // the component's buy tax code, the region and the loaded tax codes. It
                        // then feeds the fallback chain together with the standard cost and the
                        // last price.
                        var lastUnitCost = ComponentPurchasePriceExTax.CalculateComponentUnitCost(
                            LastPurchasedPriceIncTax.From(component.BuyTaxCodeId, component.LastPurchasedPrice, component.ItemsPerBuyingUnit).CalculateExTaxPurchasePrice(region, taxCodes),
                            StandardCostExTax.From(component.StandardCost, component.ItemsPerBuyingUnit),
                            LastPriceExTax.From(component.LastPrice)).TaxExclusiveAmount;
                        var builtFields = customFields.GetValueElseDefault(c.Built.Id);
                        var componentFields = customFields.GetValueElseDefault(component.Id);
                        // For ComponentAverageCost, the total quantity is the on-hand stock summed
                        // over all locations. The billed value is the billed average cost times
                        // the billed on-hand quantity, with a null average counted as 0.
                        return new RptAutoBuildItem
                        {
                            Id = index + 1,
                            BuiltItemId = c.Built.Id,
                            BuiltItemNumber = c.Built.Number,
                            BuiltItemName = c.Built.Name,
                            BuiltItemDescription = c.Built.Description,
                            BuiltQuantity = c.Built.BuiltQuantity,
                            BuiltCustomField1 = builtFields?.CustomFieldValue1,
                            BuiltCustomField2 = builtFields?.CustomFieldValue2,
                            BuiltCustomField3 = builtFields?.CustomFieldValue3,
                            BuiltCustomList1 = customLists[c.Built.Id].CustomListValue1,
                            BuiltCustomList2 = customLists[c.Built.Id].CustomListValue2,
                            BuiltCustomList3 = customLists[c.Built.Id].CustomListValue3,
                            ComponentItemId = component.Id,
                            ComponentItemNumber = component.Number,
                            ComponentItemName = component.Name,
                            ComponentItemDescription = component.Description,
                            ComponentQuantityRequired = c.Required,
                            ComponentQuantityOnHand = stock.OnHand,
                            ComponentQuantityCommitted = stock.Committed,
                            ComponentQuantityOnOrder = stock.OnOrder,
                            ComponentAverageCost = CalculateAverageCostForComponent(c.Required, stock.OnHand, billed.OnHand,
                                (billed.AverageCost ?? 0m) * billed.OnHand, lastUnitCost, billed.AverageCost),
                            ComponentStandardCost = component.StandardCost,
                            ComponentSellingUnitOfMeasure = component.SellingUnitOfMeasure,
                            ComponentItemsPerSellingUnit = component.ItemsPerSellingUnit,
                            ComponentBuyingUnitOfMeasure = component.BuyingUnitOfMeasure,
                            ComponentItemsPerBuyingUnit = component.ItemsPerBuyingUnit,
                            ComponentReorderQuantity = component.ReorderQuantity,
                            ComponentRestockingLevel = component.RestockingLevel,
                            ComponentCustomField1 = componentFields?.CustomFieldValue1,
                            ComponentCustomField2 = componentFields?.CustomFieldValue2,
                            ComponentCustomField3 = componentFields?.CustomFieldValue3,
                            ComponentCustomList1 = customLists[component.Id].CustomListValue1,
                            ComponentCustomList2 = customLists[component.Id].CustomListValue2,
                            ComponentCustomList3 = customLists[component.Id].CustomListValue3
                        };
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Picks a cost method by how far billed stock covers the required quantity. For example,
        /// with required 10, billed 4 valued 20 and last unit cost 3, the third branch gives 20 + 6
        /// × 3 = 38.
        /// </summary>
        public static decimal? CalculateAverageCostForComponent(decimal requiredQuantity, decimal totalQuantity, decimal billedQuantity, decimal billedValue, decimal lastUnitCost, decimal? averageUnitCost)
        {
            // Null means total stock cannot cover the requirement. For example, required 10 with 8
            // in stock returns null.
            if (totalQuantity < requiredQuantity) return null;

            // Billed stock alone covers the requirement, so it is priced from billed stock only.
            if (billedQuantity >= requiredQuantity)
                return CalculateAverageCostFromBilledInventory(requiredQuantity, billedQuantity, billedValue);

            // With no positive billed quantity, the whole requirement is priced at the last unit
            // cost.
            if (billedQuantity <= 0)
                return CalculateAverageCostFromLastCostPrice(requiredQuantity, lastUnitCost);

            // This is reached only when 0 < billedQuantity < requiredQuantity.
            return CalculateAverageCostFromBilledAndUnbilledInventory(requiredQuantity, billedQuantity, billedValue, lastUnitCost);
        }

        /// <summary>
        /// Gives the required quantity times the unit cost. For example, 5 × 2.50 = 12.50. The
        /// result is never null, even though the return type allows it.
        /// </summary>
        public static decimal? CalculateAverageCostFromLastCostPrice(decimal requiredQuantity, decimal lastUnitCostExTax)
        {
            return requiredQuantity * lastUnitCostExTax;
        }

        public static decimal? CalculateAverageCostFromBilledAndUnbilledInventory(decimal requiredQuantity, decimal billedQuantity, decimal billedValue, decimal? lastUnitCost)
        {
            // Returns null when there is no positive billed value. A null lastUnitCost also makes
            // the sum null.
            if (billedValue <= 0) return default;

            if (billedQuantity <= 0) return default;

            // The billed value is taken whole, and only the uncovered remainder is priced at the
            // last unit cost.
            var unbilledQuantity = requiredQuantity - billedQuantity;
            return billedValue + (unbilledQuantity * lastUnitCost);
        }

        /// <summary>
        /// Scales the billed value to the required share of billed quantity. For example, required
        /// 3 of 6 billed units valued 30 gives 3 × 30 / 6 = 15.
        /// </summary>
        public static decimal? CalculateAverageCostFromBilledInventory(decimal requiredQuantity, decimal billedQuantity, decimal billedValue)
        {
            if (billedValue <= 0) return default;

            // This guard also prevents division by zero in the return below.
            if (billedQuantity <= 0) return default;

            return requiredQuantity * billedValue / billedQuantity;
        }
    }
}
