/*
 * Tests the inventory reports (sales history, item transactions, count sheet, auto-build list and
 * price analysis) against one company file built in memory. The items get default stock of 100
 * each, while pools, locations and purchase data vary from item to item. The expected numbers are
 * traced from that data, so they depend on the pool, tax and register rows that CreateFile writes.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Entities.Inventory;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class InventoryListsTests
    {
        /// <summary>
        /// GST at 10 %; locations MAIN and the hidden BACK. Bolt 1 (red) has pools of 28 at MAIN and
        /// 18 at BACK; nut 2 is kept at MAIN with none; the inactive part 3 has 5 at MAIN. Kit 4 is
        /// built from 4 nuts (last bought at 22 with GST for a box of 2), 2 washers 5 (standard cost
        /// 6 a box of 3) and 10 pins 6 (last price 0.5), none of them billed. The bolt's register has
        /// sales in June, July and September 2026 and July 2028; its July bill (job J1) and a
        /// period-13 adjustment of June are journalled.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            var file = new TestCompanyFile()
                .Insert("Licence", new { ComplianceRegion = 61, ProductCode = 2 })
                .Insert("Location", new { RecordId = 1, Identifier = "MAIN" })
                .Insert("Location", new { RecordId = 2, Identifier = "BACK", IsVisible = false })
                .Insert("TaxCode", new { RecordId = 1, Code = "GST", Rate = 10 })
                .Insert("Job", new { RecordId = 1, Identifier = "J1" })
                .Insert("CustomList", new { RecordId = 1, ListType = 2, ListIndex = 0, Label = "Colour" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "Red" });
            // Item ids follow this array from 1: BOLT 1, NUT 2, PART 3, KIT 4, WASHER 5, PIN 6.
            var items = new[] { "BOLT", "NUT", "PART", "KIT", "WASHER", "PIN" };
            for (var id = 1; id <= items.Length; id++)
            {
                // Every item gets 100 on hand and 100 at MAIN. Only part 3 is inactive, only the
                // pin has a LastPrice, and the selling price is 3 times the id.
                file.Insert("Item", new { RecordId = id, ItemNumber = items[id - 1], QuantityOnHand = 100m, IsActive = id != 3 })
                    .Insert("InventoriedItem", new { RecordId = id, LastPrice = id == 6 ? 0.5m : (decimal?)null })
                    .Insert("SoldItem", new { RecordId = id, BaseSellingPrice = 3m * id, SellTaxCodeId = 1 })
                    .Insert("ItemLocation", new { ItemId = id, LocationId = 1, QuantityOnHand = 100m });
            }
            return file
                .Insert("InventoryCustomListValue", new { ItemId = 1, CustomListValueId = 1 })
                .Insert("ItemLocation", new { ItemId = 1, LocationId = 2, QuantityOnHand = 18m })
                .Insert("InventoryPool", new { ItemId = 1, LocationId = 1, Quantity = 28m, Type = 0 })
                .Insert("InventoryPool", new { ItemId = 1, LocationId = 2, Quantity = 18m, Type = 0 })
                .Insert("InventoryPool", new { ItemId = 3, LocationId = 1, Quantity = 5m, Type = 0 })
                .Insert("PurchasedItem", new { RecordId = 2, LastPurchasedPrice = 22m, BuyTaxCodeId = 1, NumberItemsPerBuyingUnit = 2m })
                .Insert("PurchasedItem", new { RecordId = 5, StandardCost = 6m, NumberItemsPerBuyingUnit = 3m })
                .Insert("AutoBuildComponent", new { ItemId = 4, ComponentItemId = 2, Quantity = 4m })
                .Insert("AutoBuildComponent", new { ItemId = 4, ComponentItemId = 5, Quantity = 2m })
                .Insert("AutoBuildComponent", new { ItemId = 4, ComponentItemId = 6, Quantity = 10m })
                .Insert("ItemRegister", new { ItemId = 1, Year = 2026, Month = 6, SoldAmount = 9m })
                .Insert("ItemRegister", new { ItemId = 1, Year = 2026, Month = 7, SoldAmount = 30m, SoldUnits = 10m })
                .Insert("ItemRegister", new { ItemId = 1, Year = 2026, Month = 9, SoldAmount = 12m, SoldUnits = 4m })
                .Insert("ItemRegister", new { ItemId = 1, Year = 2028, Month = 7, SoldAmount = 6m })
                .Insert("BusinessEvent", new { RecordId = 10, Type = 4, DateOccurred = "2026-07-02 00:00:00", Description = "BILL1" })
                .Insert("BusinessEvent", new { RecordId = 11, Type = 8, DateOccurred = "2026-06-30 00:00:00", Description = "IJ1" })
                .Insert("BusinessEventLine", new { BusinessEventId = 10, Type = 8, ItemId = 1, LocationId = 1, UnitCount = 3m, Amount = 60m, JobId = 1 })
                .Insert("BusinessEventLine", new { BusinessEventId = 11, Type = 10, ItemId = 1, LocationId = 2, UnitCount = -1m, Amount = -2m })
                .Insert("JournalTransaction", new { RecordId = 1, BusinessEventId = 10, DateOccurred = "2026-07-02 00:00:00", JournalType = 2, Is13Period = false })
                .Insert("JournalTransaction", new { RecordId = 2, BusinessEventId = 11, DateOccurred = "2026-06-30 00:00:00", JournalType = 5, Is13Period = true });
        }

        [Fact]
        public void GetItemsSalesHistory_GivesTwentyFourMonthsFromTheStart_MissingMonthsAtZero()
        {
            using (var file = CreateFile())
            {
                var item = new InventoryReportsService(file.CompanyFile)
                    .GetItemsSalesHistory(new RfItemSalesHistoryFilterProperties { StartDate = new DateTime(2026, 7, 15), ItemFilters = new[] { 1 } })
                    .Cast<RptItemsSalesHistory>().Single();
                var history = item.History.Cast<RptItemRegister>().ToArray();

                Assert.Equal("Red", item.CustomList1);
                Assert.Equal(24, history.Length);
                // The start date of 15 July is moved back to the first of its month.
                Assert.Equal(new DateTime(2026, 7, 1), new DateTime(history[0].Year, history[0].Month, 1));
                Assert.Equal(new DateTime(2028, 6, 1), new DateTime(history[23].Year, history[23].Month, 1));
                // 42 is July's 30 plus September's 12. June 2026's 9 and July 2028's 6 fall
                // outside the range.
                Assert.Equal(42m, history.Sum(h => h.SoldAmount));
                // August has no register row, so it shows as 0 between July and September.
                Assert.Equal(new[] { 30m, 0, 12 }, history.Take(3).Select(h => h.SoldAmount));
            }
        }

        [Theory]
        [InlineData(Period13Options.All, new[] { "IJ1", "BILL1" })]
        [InlineData(Period13Options.Excluded, new[] { "BILL1" })]
        [InlineData(Period13Options.Only, new[] { "IJ1" })]
        public void GetInventoryItemTransactions_KeepsTheJournalledLinesOfThePeriod13Choice(Period13Options option, string[] idNumbers)
        {
            using (var file = CreateFile())
            {
                var rows = new InventoryReportsService(file.CompanyFile)
                    .GetInventoryItemTransactions(new RfInventoryItemTransactionsFilterProperties { DateFrom = new DateTime(2026, 6, 1), DateTo = new DateTime(2026, 7, 31), Period13Option = option })
                    .Cast<RptInventoryItemTransactions>().ToArray();

                // Rows come in date order, so IJ1 (30 June) comes before BILL1 (2 July).
                Assert.Equal(idNumbers, rows.Select(r => r.IdNumber));
                // Row ids are numbered from 1 in output order.
                Assert.Equal(Enumerable.Range(1, idNumbers.Length), rows.Select(r => r.Id));
                Assert.All(rows, r => Assert.Equal("Red", r.CustomList1));
                // Only the bill's line carries job 1, 3 units and MAIN, so it appears exactly when
                // BILL1 is kept.
                Assert.Equal(idNumbers.Contains("BILL1") ? 1 : 0, rows.Count(r => r.Job.Id == 1 && r.Quantity == 3m && r.LocationIdentifier == "MAIN"));
            }
        }

        [Fact]
        public void GetInventoryCountSheet_LeavesOutZeroStockInactiveItemsAndHiddenLocationsUnlessAsked()
        {
            using (var file = CreateFile())
            {
                var service = new InventoryReportsService(file.CompanyFile);
                Func<RfInventoryCountSheetFilterProperties, string[]> rows = filter => service.GetInventoryCountSheet(filter)
                    .Cast<RptInventoryCountSheet>().Select(r => r.Id + " " + r.LocationIdentifier + " " + r.ItemNumber + " " + r.QuantityOnHand).ToArray();

                // The nut has no pool at MAIN, part 3 is inactive and BACK is hidden, which leaves
                // only the bolt's pool of 28.
                Assert.Equal(new[] { "1 MAIN BOLT 28" }, rows(new RfInventoryCountSheetFilterProperties()));
                Assert.Equal(new[] { "1 MAIN BOLT 28", "2 BACK BOLT 18", "3 MAIN PART 5" },
                    rows(new RfInventoryCountSheetFilterProperties { IncludeInactiveItems = true, IncludeInactiveLocations = true }));
                // Zero quantities add the MAIN rows of the active items 1, 2, 4, 5 and 6. Part 3
                // and BACK stay out.
                Assert.Equal(5, rows(new RfInventoryCountSheetFilterProperties { IncludeZeroQuantities = true }).Length);
            }
        }

        [Fact]
        public void GetAutoBuildItemList_CostsEachComponentFromItsLastPurchasePriceLessTax_StandardCostOrLastPrice()
        {
            using (var file = CreateFile())
            {
                var rows = new InventoryReportsService(file.CompanyFile).GetAutoBuildItemList().Cast<RptAutoBuildItem>().ToArray();

                // Components come sorted by item number, not in the order they were inserted.
                Assert.Equal(new[] { "NUT", "PIN", "WASHER" }, rows.Select(r => r.ComponentItemNumber));
                Assert.All(rows, r => Assert.Equal("KIT", r.BuiltItemNumber));
                // Nut: 22 / 1.1 = 20 a box of 2, so 10 each times 4 = 40. Pin: 0.5 times 10 = 5.
                // Washer: 6 / 3 = 2 each times 2 = 4.
                Assert.Equal(new decimal?[] { 40m, 5m, 4m }, rows.Select(r => r.ComponentAverageCost));
                Assert.Equal(100m, rows[0].ComponentQuantityOnHand);
            }
        }

        [Fact]
        public void GetAutoBuildItemList_ConsolidatedTaxCodeWithAWithholdingMember_TakesTheWithholdingRateOff()
        {
            using (var file = CreateFile())
            {
                // The consolidated code GWH combines GST at 10 with withholding WH at 5, and it
                // becomes the pin's buy tax code.
                file.Insert("TaxCode", new { RecordId = 2, Code = "GWH", TaxCodeType = (int)TaxCodeType.Consolidated })
                    .Insert("TaxCode", new { RecordId = 3, Code = "WH", Rate = 5, TaxCodeType = (int)TaxCodeType.StandardWithholding })
                    .Insert("ConsolidatedTaxCode", new { TaxCodeOwnerRecordId = 2, TaxCodeElementRecordId = 1 })
                    .Insert("ConsolidatedTaxCode", new { TaxCodeOwnerRecordId = 2, TaxCodeElementRecordId = 3 })
                    .Insert("PurchasedItem", new { RecordId = 6, LastPurchasedPrice = 10.5m, BuyTaxCodeId = 2 });

                var pin = new InventoryReportsService(file.CompanyFile).GetAutoBuildItemList().Cast<RptAutoBuildItem>().Single(r => r.ComponentItemNumber == "PIN");

                // 10.5 / (1 + 0.10 - 0.05) = 10 a pin, times the kit's 10 pins gives 100.
                Assert.Equal(100m, pin.ComponentAverageCost);
            }
        }

        [Fact]
        public void GetPriceAnalysis_KeepsTheItemsOfTheFilterGroup()
        {
            using (var file = CreateFile())
            {
                var composite = new InventoryReportsService(file.CompanyFile)
                    .GetPriceAnalysis(new RfPriceAnalysisFilterProperties { ItemFilterGroup = new RfItemFilterGroup { CustomListDesc1 = "Red" } });
                var row = composite.Records.Cast<RptPriceAnalysis>().Single();

                Assert.Equal("BOLT", row.ItemNumber);
                Assert.Equal(3m, ((RptItemDetail)row.ItemDetail).BaseSellingPrice);
                Assert.Equal("GST", row.SellTaxCode);
                // 46 is the bolt's two pools, 28 at MAIN plus 18 at BACK.
                Assert.Equal(46m, row.OnHand);
            }
        }
    }
}
