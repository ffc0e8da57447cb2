/*
 * Builds the rows of an items multi-period purchases report. Item summaries are fetched and each
 * is wrapped in a report record. The record then gets one value per period for the chosen analyse
 * mode, plus their total. Rows whose periods are all zero are dropped unless the filter keeps
 * them. All reads share one adapter that lives only for this call.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Report.Services.Entities.Purchases;
using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Purchases
{
    internal class ItemAnalysePurchasesMultiPeriodRepository
    {
        /// <summary>
        /// The items that the filter keeps, each with its summary and its values of the analyse mode
        /// in each month of the fiscal year of the from date; rows of all zeros only with
        /// IncludeZeroBalance.
        /// </summary>
        public static IEnumerable<IRptItemAnalysePurchasesMultiPeriod> GetItemAnalysePurchasesMultiPeriod(IAdapterContext context,
            RfItemAnalysePurchasesMultiPeriodFilterProperties filterProperties)
        {
            // The adapter is disposed when this block ends, so the query must be fully run inside
            // it. ToList below does that; returning the lazy sequence would read through a closed
            // adapter.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                // Each summary pair becomes a record built from its Key. MapMultiPeriods runs once
                // here, so its period lookup is built once and reused for every record.
                return ItemHelper.GetItemSummary(adapter, new QueryFactory(), filterProperties)
                    .Select(item => (IRptItemAnalysePurchasesMultiPeriod)new RptItemAnalysePurchasesMultiPeriod(item.Key) { ItemSummary = item.Value })
                    .Select(MapMultiPeriods(adapter, filterProperties))
                    .Where(r => filterProperties.IncludeZeroBalance || !IsZeroBalances(r, filterProperties.AnalyseMode))
                    .ToList();
            }
        }

        /// <summary>
        /// True when every period of the mode's series is zero. For example, all-zero purchase
        /// amounts in Dollars mode make the row removable.
        /// </summary>
        private static bool IsZeroBalances(IRptItemAnalysePurchasesMultiPeriod record,
            PurchaseAnalyseMode mode)
        {
            switch (mode)
            {
                case PurchaseAnalyseMode.Dollars:
                    return record.PurchasesPeriods.All(r => r == decimal.Zero);
                case PurchaseAnalyseMode.Quantity:
                    return record.UnitsBoughtPeriods.All(r => r == decimal.Zero);
                // Any other mode counts as nonzero, so its rows are kept and neither series is
                // read.
                default:
                    return false;
            }
        }

        private static Func<IRptItemAnalysePurchasesMultiPeriod, IRptItemAnalysePurchasesMultiPeriod> MapMultiPeriods(
            HuxleyAdapter adapter, RfItemAnalysePurchasesMultiPeriodFilterProperties filter)
        {
            // Built once from the date range and item filters. The returned function is then
            // called per record with an item id and the register field to read.
            var getItemPeriodValues = ItemRegisterHelper.GetItemRegisterPeriodValues(adapter, filter.DateFrom,
                filter.DateTo, filter.ItemFilters);

            return record =>
            {
                // Only the active mode's series and total are filled; the other pair stays as the
                // record was constructed.
                if (filter.AnalyseMode == PurchaseAnalyseMode.Dollars)
                {
                    var purchases = getItemPeriodValues(record.Id,
                        (ItemRegisterEntity entity) => entity.PurchaseAmount);
                    record.PurchasesPeriods = purchases;
                    record.TotalPurchases = purchases.Sum();
                }
                if (filter.AnalyseMode == PurchaseAnalyseMode.Quantity)
                {
                    var unitsBought = getItemPeriodValues(record.Id,
                        (ItemRegisterEntity entity) => entity.PurchaseUnits);
                    record.UnitsBoughtPeriods = unitsBought;
                    record.TotalUnitsBought = unitsBought.Sum();
                }
                return record;
            };
        }
    }
}
