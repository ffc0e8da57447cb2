/*
 * Checks the item sales and purchase analysis reports of SalesReportsService and
 * PurchasesReportsService over a company file whose fiscal year 2027 starts in July 2026. The
 * single-range sales analysis is driven by invoice lines between July1 and July31. The
 * multi-period reports follow the monthly ItemRegister amounts, placed into fiscal-month slots.
 * CreateFile builds the shared data through InsertSale and InsertRegister. Analyse and
 * AnalyseByPeriod run a report and sort its rows by item id, so the asserts do not depend on the
 * service's row order.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Entities.Purchases;
using VALNEVIK.Huxley.Report.Services.Entities.Sales;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class ItemAnalysisTests
    {
        /// <summary>
        /// July 2026 is the first month of fiscal year 2027, and these bounds select that single
        /// month.
        /// </summary>
        private static readonly DateTime July1 = new DateTime(2026, 7, 1);
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Fiscal year 2027 from July 2026. Items 1 (Red), 2 (Blue) and 3, in item list 1 "Colour".
        /// July invoice lines: 4 of item 1 for 100 at cost 5, 2 of item 2 for 200 at cost 9, and a
        /// historical 1 of item 1 for 25; an August line of item 1. Register months: item 1 sold 30 in
        /// June, 100 in July, 50 in August and 70 in January, and bought 40 in July; item 2 sold 200
        /// in September.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // CurrentFiscalYear 2027 with LastFiscalMonth 6 makes July 2026 the first fiscal
            // month. Item 1 has 6 on hand, and items 2 and 3 have no QuantityOnHand set. Item 3
            // has no custom list value, no sale and no register row.
            var file = new TestCompanyFile()
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS001", CompanyName = "Acme Pty Ltd", IsIndividual = false })
                .Insert("Item", new { RecordId = 1, ItemNumber = "WIDGET", ItemName = "Widget", QuantityOnHand = 6m })
                .Insert("Item", new { RecordId = 2, ItemNumber = "GADGET", ItemName = "Gadget" })
                .Insert("Item", new { RecordId = 3, ItemNumber = "GIZMO", ItemName = "Gizmo" })
                .Insert("CustomList", new { RecordId = 1, ListType = 2, ListIndex = 0, Label = "Colour" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "Red" })
                .Insert("CustomListValue", new { RecordId = 2, CustomListRecordId = 1, Value = "Blue" })
                .Insert("InventoryCustomListValue", new { ItemId = 1, CustomListValueId = 1 })
                .Insert("InventoryCustomListValue", new { ItemId = 2, CustomListValueId = 2 });
            // The arguments are invoice id, date, whether it is historical, item, units, amount
            // and unit cost.
            InsertSale(file, 1, "2026-07-05", false, 1, 4m, 100m, 5m);
            InsertSale(file, 2, "2026-07-10", false, 2, 2m, 200m, 9m);
            // A historical July sale of item 1 for 25, which the expected July totals do not
            // include.
            InsertSale(file, 3, "2026-07-15", true, 1, 1m, 25m, 5m);
            // An August sale, outside July1 to July31, so it is absent from the single-range
            // totals.
            InsertSale(file, 4, "2026-08-05", false, 1, 1m, 25m, 5m);
            // June 2026 belongs to the fiscal year before, so its 30 does not appear in the
            // multi-period slots.
            InsertRegister(file, 1, 2026, 6, 30m, 0m);
            InsertRegister(file, 1, 2026, 7, 100m, 40m);
            InsertRegister(file, 1, 2026, 8, 50m, 0m);
            // January 2027 is the seventh fiscal month, which puts its 70 in slot 6.
            InsertRegister(file, 1, 2027, 1, 70m, 0m);
            InsertRegister(file, 2, 2026, 9, 200m, 0m);
            return file;
        }

        /// <summary>
        /// Adds one customer invoice for card 1 with a single line. CachedAmount equals the line
        /// amount, and the Description is INV followed by the id.
        /// </summary>
        private static void InsertSale(TestCompanyFile file, int id, string date, bool isHistorical, int itemId, decimal units, decimal amount, decimal unitCost)
        {
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)BusinessEventOfType.CustomerInvoice, CardId = 1, DateOccurred = date + " 00:00:00", Description = "INV" + id,
                CachedAmount = amount, IsHistorical = isHistorical
            });
            file.Insert("BusinessEventLine", new { BusinessEventId = id, ItemId = itemId, UnitCount = units, Amount = amount, UnitCost = unitCost });
        }

        /// <summary>
        /// Adds one month's sold and purchased amounts for an item. The year and month are calendar
        /// values, not fiscal ones.
        /// </summary>
        private static void InsertRegister(TestCompanyFile file, int itemId, int year, int month, decimal soldAmount, decimal purchaseAmount)
        {
            file.Insert("ItemRegister", new { ItemId = itemId, Year = year, Month = month, SoldAmount = soldAmount, PurchaseAmount = purchaseAmount });
        }

        /// <summary>
        /// Runs the July analysis with the given filter and sorts the rows by item id.
        /// </summary>
        private static RptItemAnalyseSales[] Analyse(TestCompanyFile file, RfItemAnalyseSalesFilterProperties filter)
        {
            return new SalesReportsService(file.CompanyFile).GetItemAnalyseSales(July1, July31, filter).Records.Cast<RptItemAnalyseSales>().OrderBy(r => r.Id).ToArray();
        }

        private static RptItemAnalyseSalesMultiPeriod[] AnalyseByPeriod(TestCompanyFile file, RfItemAnalyseSalesMultiPeriodFilterProperties filter)
        {
            // The multi-period report is cast directly, without going through a Records property
            // as the single-range report does.
            return new SalesReportsService(file.CompanyFile).GetItemAnalyseSalesMultiPeriod(filter).Cast<RptItemAnalyseSalesMultiPeriod>().OrderBy(r => r.Id).ToArray();
        }

        [Fact]
        public void GetItemAnalyseSales_TotalsEachItemsSalesLessHistoricalSalesWithItsMargin()
        {
            using (var file = CreateFile())
            {
                var composite = new SalesReportsService(file.CompanyFile).GetItemAnalyseSales(July1, July31, new RfItemAnalyseSalesFilterProperties());
                var rows = composite.Records.Cast<RptItemAnalyseSales>().OrderBy(r => r.Id).ToArray();

                Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.Id));
                // These figures come from invoice 1 alone. Cost of sales is 4 × 5 = 20, gross
                // profit 100 − 20 = 80, margin 80 / 100 = 80 percent, and average cost 20 / 4 = 5.
                Assert.Equal((100m, 20m, 4m, 80m, 80m, 5m), (rows[0].TotalSales, rows[0].CostOfSales, rows[0].UnitSold, rows[0].GrossProfit, rows[0].PercentMargin, rows[0].AverageCost));
                // The name and Red come from item 1's Item and custom list rows, and 6 from its
                // QuantityOnHand.
                Assert.Equal(("Widget", "Red", 6m), (rows[0].ItemSummary.Name, rows[0].ItemSummary.CustomList1, rows[0].ItemSummary.QuantityOnHand));
                // Only one custom list is defined in this fixture, so exactly one label is
                // expected.
                Assert.Equal("Colour", Assert.Single(((RptItemAnalyseSalesComposite)composite).CustomLists).Label);
            }
        }

        [Fact]
        public void GetItemAnalyseSales_ItemAndCustomListFilters_KeepTheirItems()
        {
            using (var file = CreateFile())
            {
                // Filtering on item 2 leaves only the gadget's July invoice.
                Assert.Equal(new[] { 2 }, Analyse(file, new RfItemAnalyseSalesFilterProperties { ItemFilters = new[] { 2 } }).Select(r => r.Id));
                // Only item 1 carries Red, so only it remains.
                Assert.Equal(new[] { 1 }, Analyse(file, new RfItemAnalyseSalesFilterProperties { ItemFilterGroup = new RfItemFilterGroup { CustomListDesc1 = "Red" } }).Select(r => r.Id));
            }
        }

        [Fact]
        public void GetItemAnalyseSales_IncludeZeroBalance_KeepsItemsWithoutSales()
        {
            using (var file = CreateFile())
            {
                // Item 3 has no July sales, so it is returned only when zero balances are
                // included.
                Assert.Equal(new[] { 1, 2, 3 }, Analyse(file, new RfItemAnalyseSalesFilterProperties { IncludeZeroBalance = true }).Select(r => r.Id));
            }
        }

        [Fact]
        public void GetItemAnalyseSalesMultiPeriod_GivesEachMonthOfTheFiscalYearInTheRange()
        {
            using (var file = CreateFile())
            {
                // The range covers the whole fiscal year 2027, July 2026 through June 2027.
                var rows = AnalyseByPeriod(file, new RfItemAnalyseSalesMultiPeriodFilterProperties
                {
                    DateFrom = July1, DateTo = new DateTime(2027, 6, 30), AnalyseMode = SalesAnalyseMode.SalesValue
                });

                Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.Id));
                // Slots run July to June: 100 in July, 50 in August, and 70 in January, which is
                // slot 6.
                Assert.Equal(new[] { 100m, 50m, 0m, 0m, 0m, 0m, 70m, 0m, 0m, 0m, 0m, 0m }, rows[0].SalesPeriods);
                // The total is 100 + 50 + 70 = 220, from register months inside the range only.
                Assert.Equal((220m, "Widget"), (rows[0].TotalSales, rows[0].ItemSummary.Name));
            }
        }

        [Fact]
        public void GetItemAnalyseSalesMultiPeriod_RangeFromTheMiddleOfTheYear_KeepsTheFiscalSlotsAndDropsZeroRows()
        {
            using (var file = CreateFile())
            {
                // This range starts mid-September and ends in December, inside the fiscal year.
                var filter = new RfItemAnalyseSalesMultiPeriodFilterProperties
                {
                    DateFrom = new DateTime(2026, 9, 15), DateTo = new DateTime(2026, 12, 31), AnalyseMode = SalesAnalyseMode.SalesValue
                };

                // Item 1's register months in this year are July, August and January, all outside
                // the range. That leaves only item 2 with a nonzero amount.
                var row = Assert.Single(AnalyseByPeriod(file, filter));
                // The same filter object is changed after the first call and then reused for the
                // second.
                filter.IncludeZeroBalance = true;

                Assert.Equal(2, row.Id);
                // September still lands in slot 2, so the slots follow the fiscal year rather than
                // starting at DateFrom.
                Assert.Equal(new[] { 0m, 0m, 200m }, row.SalesPeriods.Take(3));
                // With zero balances included, every item is returned, including item 3 with no
                // register rows.
                Assert.Equal(new[] { 1, 2, 3 }, AnalyseByPeriod(file, filter).Select(r => r.Id));
            }
        }

        [Fact]
        public void GetItemAnalyseSalesMultiPeriod_CustomListAndItemFilters_KeepTheirItems()
        {
            using (var file = CreateFile())
            {
                // Only item 2 carries Blue. Item 3 has no value, so it stays out even though zero
                // balances are included.
                var rows = AnalyseByPeriod(file, new RfItemAnalyseSalesMultiPeriodFilterProperties
                {
                    DateFrom = July1, DateTo = new DateTime(2027, 6, 30), IncludeZeroBalance = true, ItemFilterGroup = new RfItemFilterGroup { CustomListDesc1 = "Blue" }
                });
                // Enumerable.Range(2, 1001) gives ids 2 through 1002. Only 2 and 3 exist among
                // them, so item 1 is the one left out.
                var chosen = AnalyseByPeriod(file, new RfItemAnalyseSalesMultiPeriodFilterProperties
                {
                    DateFrom = July1, DateTo = new DateTime(2027, 6, 30), IncludeZeroBalance = true, ItemFilters = Enumerable.Range(2, 1001).ToArray()
                });

                Assert.Equal(new[] { 2 }, rows.Select(r => r.Id));
                Assert.Equal(new[] { 2, 3 }, chosen.Select(r => r.Id));
            }
        }

        [Fact]
        public void GetItemAnalysePurchasesMultiPeriod_GivesEachMonthsPurchases()
        {
            using (var file = CreateFile())
            {
                // The report is run over the whole fiscal year, in the Dollars analysis mode.
                var row = new PurchasesReportsService(file.CompanyFile).GetItemAnalysePurchasesMultiPeriod(new RfItemAnalysePurchasesMultiPeriodFilterProperties
                {
                    DateFrom = July1, DateTo = new DateTime(2027, 6, 30), AnalyseMode = PurchaseAnalyseMode.Dollars
                }).Cast<RptItemAnalysePurchasesMultiPeriod>().Single();

                // Only item 1 has a nonzero purchase amount, 40 in July 2026. Single fails if any
                // other item row comes back.
                Assert.Equal((1, 40m), (row.Id, row.TotalPurchases));
                // July is the first fiscal month, so its 40 sits in slot 0.
                Assert.Equal(40m, row.PurchasesPeriods[0]);
            }
        }
    }
}
