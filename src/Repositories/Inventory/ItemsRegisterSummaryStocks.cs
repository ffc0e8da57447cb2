using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    /// <summary>
    /// The summary's rows, and the stock of each item and location as of a date.
    /// </summary>
    public partial class ItemsRegisterSummaryRepository
    {
        /// <summary>
        /// One row per inventoried item and location it is kept at (an item kept at none stands at
        /// location 0 until MapLocation moves it to 1), with its stock and value as of the date.
        /// </summary>
        public static IEnumerable<IRptItemsRegisterSummary> GetItemsRegisterSummary(IAdapterContext context, RfItemRegisterSummaryFilterProperties filter)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var qf = new QueryFactory();
                var query = qf.Create()
                    .From(qf.InventoriedItem
                        .LeftJoin(qf.ItemLocation).On(ItemLocationFields.ItemId == InventoriedItemFields.ItemId)
                        .LeftJoin(qf.SoldItem).On(SoldItemFields.RecordId == InventoriedItemFields.ItemId)
                        .JoinFilter(filter, qf))
                    .Where(filter.GetQueryPredicate())
                    .Select(InventoriedItemFields.ItemId, ItemLocationFields.LocationId, SoldItemFields.NumberItemsPerSellingUnit)
                    .WithProjector(f => new
                    {
                        Summary = new RptItemsRegisterSummary { ItemId = f.Get<int>(0), LocationId = f.Get<int?>(1) ?? 0 },
                        NumberItemsPerSellingUnit = f.Get<double?>(2)
                    });
                var stocks = GetInventoryStocksAsOf(adapter, filter.AsOfDate, filter.ItemsFilters);
                var mapItem = MapItem(adapter);
                var mapLocation = MapLocation(adapter);
                return adapter.FetchQuery(query)
                    .OrderBy(r => r.Summary.ItemId).ThenBy(r => r.Summary.LocationId)
                    .Select(r => r.Summary.Map(mapItem).Map(MapSummaryValues(stocks, r.NumberItemsPerSellingUnit)).Map(mapLocation))
                    .ToListWithCheck();
            }
        }

        /// <summary>
        /// The quantity and value of each item and location (no location keyed 0) after the stock
        /// lines dated up to the as-of date, as the items register runs them; 0 for a key with none.
        /// </summary>
        internal static Tuple<Func<ulong, double>, Func<ulong, decimal>> GetInventoryStocksAsOf(HuxleyAdapter adapter, DateTime asOf, IEnumerable<int> itemIds)
        {
            var filter = new RfItemRegisterDetailsFilterProperties { DateFrom = DateTime.MinValue, DateTo = asOf, ItemFilters = itemIds };
            var getCostOfSales = ItemsRegisterDetailRepository.GetCostOfSales(adapter, filter);
            var getImportTaxAmount = ItemsRegisterDetailRepository.GetImportTaxAmount(adapter, filter.DateFrom, itemIds);
            var records = ItemsRegisterDetailRepository.GetItemsRegisterDetailRecords(adapter, filter).ToLookup(r => r.Group.ItemLocationKey);
            return Tuple.Create<Func<ulong, double>, Func<ulong, decimal>>(
                key => records[key].Sum(r => r.CalculateQuantityChanged()),
                key => records[key].Sum(r => r.CalculateAmount(getCostOfSales, getImportTaxAmount)));
        }
    }
}
