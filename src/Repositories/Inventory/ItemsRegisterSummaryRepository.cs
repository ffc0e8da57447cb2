/*
 * Builds mapping functions that fill in items register summary rows. Each factory does its data
 * work once, such as loading locations into a dictionary by record id or fetching item summaries
 * with custom field and list values. It then returns a closure that enriches a summary in place
 * and returns it. The stock mapper looks up quantity and value by item-and-location key, then
 * applies an average cost mapper built from those same numbers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public partial class ItemsRegisterSummaryRepository
    {
        /// <summary>
        /// Every location is loaded when the function is created, so one fetch serves all rows
        /// mapped with it. A summary whose location is not found keeps its existing identifier and
        /// name.
        /// </summary>
        private static Func<RptItemsRegisterSummary, RptItemsRegisterSummary> MapLocation(HuxleyAdapter adapter)
        {
            var qf = new QueryFactory();
            var locations = adapter.FetchQueryEntity(qf.Location)
                .ToDictionary(l => l.RecordId, l => l);

            return summary =>
            {
                if (summary == null)
                {
                    return null;
                }

                // Location 0 is turned into the primary location before the lookup, so those rows
                // show the primary location's identifier and name.
                if (summary.LocationId == 0)
                {
                    summary.LocationId = AnalyseInventorySummaryRepository.PrimarylocationId;
                }

                if (locations.ContainsKey(summary.LocationId))
                {
                    summary.LocationIdentifier = locations[summary.LocationId].Identifier;
                    summary.LocationName = locations[summary.LocationId].Name;
                }
                return summary;
            };
        }

        private static Func<RptItemsRegisterSummary, RptItemsRegisterSummary> MapItem(HuxleyAdapter adapter)
        {
            // Item summaries are fetched once, with custom list and field values included. Rows
            // with ItemId 0, or whose item is missing from the result, come back unchanged.
            var itemSummaries = ItemHelper.GetItemSummary(adapter, new QueryFactory(),  null,
                new ItemHelper.ItemSummaryOptions { IncludeCustomListValue = true, IncludeCustomFieldValue = true });

            return summary =>
            {
                if (summary == null)
                {
                    return null;
                }

                if (summary.ItemId == 0)
                {
                    return summary;
                }

                if (!itemSummaries.ContainsKey(summary.ItemId))
                {
                    return summary;
                }

                var item = itemSummaries[summary.ItemId];
                summary.ItemName = item.Name;
                summary.ItemNumber = item.ItemNumber;
                summary.ItemDescription = item.Description;
                summary.CustomField1 = item.CustomField1;
                summary.CustomField2 = item.CustomField2;
                summary.CustomField3 = item.CustomField3;
                summary.CustomList1 = item.CustomList1;
                summary.CustomList2 = item.CustomList2;
                summary.CustomList3 = item.CustomList3;

                return summary;
            };
        }

        private static Func<RptItemsRegisterSummary, RptItemsRegisterSummary> MapSummaryValues(
            Tuple<Func<ulong, double>, Func<ulong, decimal>> inventoryStockAsOf, double? numberItemsPerSellingUnit)
        {
            return summary =>
            {
                // The same key, built from ItemId and LocationId, feeds both lookups.
                var onHandQuantity = inventoryStockAsOf.Item1(CombineExtensions.CreateItemByLocationKey(summary.ItemId, summary.LocationId));
                var currentValue = inventoryStockAsOf.Item2(CombineExtensions.CreateItemByLocationKey(summary.ItemId, summary.LocationId));
                var mapAverageCost = MapAverageCost(onHandQuantity, currentValue, numberItemsPerSellingUnit);

                summary.OnHandQuantity = onHandQuantity;
                // Only the stored value is rounded to two places. The average cost was already
                // built from the unrounded value.
                summary.CurrentValue = Math.Round(currentValue, 2);

                return summary.Map(mapAverageCost);
            };
        }

        /// <summary>
        /// The figures are fixed when the function is built and are not read from the summary it
        /// receives.
        /// </summary>
        private static Func<RptItemsRegisterSummary, RptItemsRegisterSummary> MapAverageCost(
           double onHandQuantity, decimal currentValue, double? numberItemsPerSellingUnit)
        {
            return summary =>
            {
                // A negative quantity or value clears AverageCost. A zero quantity with a
                // non-negative value falls to the last branch, which leaves whatever AverageCost
                // the row already had.
                if (onHandQuantity < 0 || currentValue < 0)
                {
                    summary.AverageCost = null; //Nothing to calculate here
                    return summary;
                }
                else if (onHandQuantity > 0)
                {
                    // This gives the cost per selling unit, taking one item per unit when the
                    // factor is null. For example, a value of 250 over 100 items at 12 items per
                    // unit gives 250 x (12 / 100) = 30.0000.
                    summary.AverageCost = Math.Round(currentValue * (decimal)((numberItemsPerSellingUnit ?? 1) / onHandQuantity), 4);
                    return summary;
                }
                else
                {
                    return summary;
                }
            };
        }
    }
}
