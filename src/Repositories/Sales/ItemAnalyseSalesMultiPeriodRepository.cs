/*
 * Builds the multi-period item sales analysis. Each item summary chosen by the filter becomes a
 * record, and MapMultiPeriods fills that record's per-period values and total for the one analyse
 * mode the filter asks for. Records whose values for that mode are all zero are then dropped
 * unless the filter includes zero balances. The period value source is created once from the
 * filter's dates and item filters, then queried per item id.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Sales
{
    using System;
    using System.Collections.Generic;
    using VALNEVIK.Huxley.Report.Services.Entities.Sales;
    using System.Linq;

    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.Report.API.Entities;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
    using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
    using VALNEVIK.Huxley.PresentationDomain.Reporting;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;

    class ItemAnalyseSalesMultiPeriodRepository
    {
        /// <summary>
        /// The items that the filter keeps, each with its summary and its values of the analyse mode
        /// in each month of the fiscal year of the from date; rows of all zeros only with
        /// IncludeZeroBalance.
        /// </summary>
        public static IEnumerable<IRptItemAnalyseSalesMultiPeriod> GetItemAnalyseSalesMultiPeriod(IAdapterContext context, RfItemAnalyseSalesMultiPeriodFilterProperties filterProperties)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                // MapMultiPeriods is called once here while the chain is built, so its period
                // value source is set up before any item is mapped. ToList materialises the rows
                // before the adapter is disposed.
                return ItemHelper.GetItemSummary(adapter, new QueryFactory(), filterProperties)
                    .Select(item => (IRptItemAnalyseSalesMultiPeriod)new RptItemAnalyseSalesMultiPeriod(item.Key) { ItemSummary = item.Value })
                    .Select(MapMultiPeriods(adapter, filterProperties))
                    .Where(r => filterProperties.IncludeZeroBalance || !IsZeroBalances(r, filterProperties.AnalyseMode))
                    .ToList();
            }
        }

        /// <summary>
        /// Checks only the period list of the given mode. All returns true on an empty list, so an
        /// item with no periods counts as zero. Any other mode returns false, so rows in that mode
        /// are always kept.
        /// </summary>
        private static bool IsZeroBalances(IRptItemAnalyseSalesMultiPeriod record, SalesAnalyseMode mode)
        {
            if (mode == SalesAnalyseMode.CostOfSales)
                return record.CostOfSalesPeriods.All(r => r == decimal.Zero);
            
            if (mode == SalesAnalyseMode.SalesValue)
                return record.SalesPeriods.All(r => r == decimal.Zero);

            if (mode == SalesAnalyseMode.SoldUnits)
                return record.SoldUnitsPeriods.All(r => r == decimal.Zero);

            return false;
        }

        /// <summary>
        /// Returns a function that mutates the record it is given and returns the same instance.
        /// Only the period list and total of the filter's mode are set; the lists of the other
        /// modes stay as the record had them.
        /// </summary>
        private static Func<IRptItemAnalyseSalesMultiPeriod, IRptItemAnalyseSalesMultiPeriod> MapMultiPeriods(HuxleyAdapter adapter, RfItemAnalyseSalesMultiPeriodFilterProperties filter)
        {
            var getItemPeriodValues = ItemRegisterHelper.GetItemRegisterPeriodValues(adapter, filter.DateFrom, filter.DateTo, filter.ItemFilters);

            return
                record =>
                {
                    if (filter.AnalyseMode == SalesAnalyseMode.SalesValue)
                    {
                        // Example: period sold amounts of 100, 0 and 50 give SalesPeriods holding
                        // those three values and a TotalSales of 150.
                        var salesAmounts = getItemPeriodValues(record.Id, o => o.SoldAmount);

                        record.SalesPeriods = salesAmounts;
                        record.TotalSales = salesAmounts.Sum();
                    }

                    if (filter.AnalyseMode == SalesAnalyseMode.CostOfSales)
                    {
                        var costOfSalesAmounts = getItemPeriodValues(record.Id, o => o.CostOfSales);
                        record.CostOfSalesPeriods = costOfSalesAmounts;
                        record.TotalCostOfSales = costOfSalesAmounts.Sum();
                    }

                    if (filter.AnalyseMode == SalesAnalyseMode.SoldUnits)
                    {
                        var soldUnitsAmounts = getItemPeriodValues(record.Id, o => o.SoldUnits);
                        record.SoldUnitsPeriods = soldUnitsAmounts;
                        record.TotalSoldUnits = soldUnitsAmounts.Sum();
                    }

                    return record;
                };
        }
    }
}
