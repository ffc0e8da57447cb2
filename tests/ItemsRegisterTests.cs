/*
 * Checks the inventory reports of InventoryReportsService against one shared company file: the
 * July item register detail, the item register summary as of 16 July, and the reconciliation of
 * item values with the stock account. Each test builds a fresh file with CreateFile inside a using
 * block, may add a row to it, and then runs a report over the file's CompanyFile. The expected
 * numbers all follow from the stock and events set up in CreateFile. A change to any quantity,
 * amount or date there shifts the expectations of several tests at once.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class ItemsRegisterTests
    {
        /// <summary>
        /// Bolts (by the box of 10) and kits at locations 1 and 2 under stock account 13, and a
        /// part at no location: June's bill of 5 boxes at 1 for 100 with 10 import duty; in July a
        /// bill of 3 boxes at 2, a sale of 12 at 1 costed 2.2 each, an adjustment of -2 at 2 and of
        /// 3 parts, a build of a kit from 10 bolts at 1, and a refund of 10 at 2. The account has
        /// June's register and the journal lines of July's bill, sale and adjustment.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // The item rows' QuantityOnHand and ValueOnHand and the ItemLocation quantities are
            // the stock after every event below, so BOLT's 46 is 28 at location 1 plus 18 at
            // location 2. PART has neither an asset account nor an ItemLocation row. The register
            // balance of 110 is account 13 at the end of June, the same as June's bill of 100 plus
            // 10 duty, which has no journal lines of its own.
            var file = new TestCompanyFile()
                .Insert("Licence", new { ComplianceRegion = 1, ProductCode = 2 })
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Location", new { RecordId = 1, Identifier = "MAIN" })
                .Insert("Location", new { RecordId = 2, Identifier = "BACK" })
                .Insert("Account", new { RecordId = 13, AccountIdentifier = "1-3000", AccountName = "Inventory", AcctType = 1 })
                .Insert("TaxCode", new { RecordId = 3, Code = "IMP", TaxCodeType = 1 })
                .Insert("Item", new { RecordId = 4, ItemNumber = "BOLT", QuantityOnHand = 46m, ValueOnHand = 97.6m, AssetAccountId = 13 })
                .Insert("Item", new { RecordId = 5, ItemNumber = "KIT", QuantityOnHand = 1m, ValueOnHand = 22m, AssetAccountId = 13 })
                .Insert("Item", new { RecordId = 6, ItemNumber = "PART", QuantityOnHand = 3m, ValueOnHand = 6m })
                .Insert("PurchasedItem", new { RecordId = 4, NumberItemsPerBuyingUnit = 10m })
                .Insert("InventoriedItem", new { RecordId = 4 })
                .Insert("InventoriedItem", new { RecordId = 5 })
                .Insert("InventoriedItem", new { RecordId = 6 })
                .Insert("ItemLocation", new { ItemId = 4, LocationId = 1, QuantityOnHand = 28m })
                .Insert("ItemLocation", new { ItemId = 4, LocationId = 2, QuantityOnHand = 18m })
                .Insert("ItemLocation", new { ItemId = 5, LocationId = 1, QuantityOnHand = 1m })
                .Insert("AccountRegister", new { AccountId = 13, Year = 2026, Month = 6, Balance = 110m });
            // Each entry is one event line. The build IJ002 has two entries sharing Id 54, one for
            // the bolts used and one for the kit made. Only the sale carries a UnitCost, and only
            // June's bill carries a tax code.
            var events = new[]
            {
                new { Id = 50, Type = 4, Date = "2026-06-10", Name = "BILL200", LineType = 8, ItemId = 4, LocationId = (int?)1, Units = 5m, Amount = 100m, UnitCost = (decimal?)null, TaxCodeId = (int?)3 },
                new { Id = 51, Type = 4, Date = "2026-07-02", Name = "BILL201", LineType = 8, ItemId = 4, LocationId = (int?)2, Units = 3m, Amount = 60m, UnitCost = (decimal?)null, TaxCodeId = (int?)null },
                new { Id = 52, Type = 0, Date = "2026-07-08", Name = "INV300", LineType = 7, ItemId = 4, LocationId = (int?)1, Units = 12m, Amount = 36m, UnitCost = (decimal?)2.2m, TaxCodeId = (int?)null },
                new { Id = 53, Type = 8, Date = "2026-07-15", Name = "IJ001", LineType = 10, ItemId = 4, LocationId = (int?)2, Units = -2m, Amount = -4m, UnitCost = (decimal?)null, TaxCodeId = (int?)null },
                new { Id = 57, Type = 8, Date = "2026-07-15", Name = "IJ003", LineType = 10, ItemId = 6, LocationId = (int?)null, Units = 3m, Amount = 6m, UnitCost = (decimal?)null, TaxCodeId = (int?)null },
                new { Id = 54, Type = 8, Date = "2026-07-20", Name = "IJ002", LineType = 11, ItemId = 4, LocationId = (int?)1, Units = -10m, Amount = -22m, UnitCost = (decimal?)null, TaxCodeId = (int?)null },
                new { Id = 54, Type = 8, Date = "2026-07-20", Name = "IJ002", LineType = 11, ItemId = 5, LocationId = (int?)1, Units = 1m, Amount = 22m, UnitCost = (decimal?)null, TaxCodeId = (int?)null },
                new { Id = 55, Type = 5, Date = "2026-07-25", Name = "DN200", LineType = 9, ItemId = 4, LocationId = (int?)2, Units = -10m, Amount = -20m, UnitCost = (decimal?)null, TaxCodeId = (int?)null }
            };
            foreach (var e in events)
            {
                // The kit's entry is the second line of event 54, whose bolt line has already
                // added the event row, so this check writes event 54 once while both of its lines
                // are still inserted.
                if (e.ItemId != 5)
                {
                    file.Insert("BusinessEvent", new { RecordId = e.Id, e.Type, DateOccurred = e.Date + " 00:00:00", Description = e.Name });
                }
                // Every line gets the same UnitAmount of 20 and UnitAmountInclusive of 22,
                // whatever its item or type.
                file.Insert("BusinessEventLine", new { BusinessEventId = e.Id, Type = e.LineType, e.ItemId, e.LocationId, UnitCount = e.Units, e.Amount, e.UnitCost,
                    UnitAmount = 20m, UnitAmountInclusive = 22m, e.TaxCodeId });
            }
            // Journal lines are added only for July's bill, sale and IJ001 on account 13: a 60
            // debit, a 26.4 credit (12 × 2.2) and a 4 credit. With the 110 register balance these
            // make 139.6 by 16 July.
            return file
                .Insert("JournalTransaction", new { RecordId = 1, BusinessEventId = 51, DateOccurred = "2026-07-02 00:00:00", JournalType = 2, Is13Period = false })
                .Insert("JournalTransaction", new { RecordId = 2, BusinessEventId = 52, DateOccurred = "2026-07-08 00:00:00", JournalType = 1, Is13Period = false })
                .Insert("JournalTransaction", new { RecordId = 3, BusinessEventId = 53, DateOccurred = "2026-07-15 00:00:00", JournalType = 5, Is13Period = false })
                .Insert("JournalLine", new { JournalTransactionId = 1, AccountRecordId = 13, IsCredit = false, Amount = 60m })
                .Insert("JournalLine", new { JournalTransactionId = 2, AccountRecordId = 13, IsCredit = true, Amount = 26.4m })
                .Insert("JournalLine", new { JournalTransactionId = 3, AccountRecordId = 13, IsCredit = true, Amount = 4m });
        }

        /// <summary>
        /// Covers all of July for the bolt and the kit only, so PART's adjustment gives no row.
        /// </summary>
        private static RptItemsRegisterDetail[] GetDetail(TestCompanyFile file)
        {
            return new InventoryReportsService(file.CompanyFile)
                .GetItemsRegisterDetail(new RfItemRegisterDetailsFilterProperties { DateFrom = new DateTime(2026, 7, 1), DateTo = new DateTime(2026, 7, 31), ItemFilters = new[] { 4, 5 } })
                .Cast<RptItemsRegisterDetail>().ToArray();
        }

        [Fact]
        public void GetItemsRegisterDetail_RunsEachItemAndLocationFromItsOpeningStock()
        {
            using (var file = CreateFile())
            {
                var rows = GetDetail(file);

                // Rows come item by item and location by location (bolt at 1, bolt at 2, kit at
                // 1), in date order within each.
                Assert.Equal(new[] { "INV300", "IJ002", "BILL201", "IJ001", "DN200", "IJ002" }, rows.Select(r => r.IDNumber));
                Assert.Equal(new[] { "SJ", "IJ", "PJ", "IJ", "PJ", "IJ" }, rows.Select(r => r.Source));
                // Location 1 opens at 50, the 5 boxes of 10 from June's bill, which is also 28 +
                // 12 + 10, today's stock with July's moves at 1 added back. Location 2 and the kit
                // had no earlier movement, so they open at 0. Within a location, each row's
                // on-hand quantity is the next row's start.
                Assert.Equal(new[] { 50d, 38, 0, 30, 28, 0 }, rows.Select(r => r.StartQuantity));
                // BILL201's 3 boxes count as 30 units through the 10 items per buying unit.
                Assert.Equal(new[] { -12d, -10, 30, -2, -10, 1 }, rows.Select(r => r.QuantityChanged));
                Assert.Equal(new[] { 38d, 28, 30, 28, 18, 1 }, rows.Select(r => r.OnHandQuantity));
                // 83.6 is 38 × 2.2, the sale's unit cost, and the build's -22 then leaves 61.6. At
                // location 2, 60 - 4 - 20 gives 56 and then 36.
                Assert.Equal(new[] { 83.6m, 61.6m, 60, 56, 36, 22 }, rows.Select(r => r.CurrentValue));
                Assert.Equal("BOLT", rows[0].ItemNumber);
            }
        }

        [Fact]
        public void GetItemsRegisterDetail_QuantityChangeLineAfterALineOfTheSameEvent_IsARowOfItsOwn()
        {
            using (var file = CreateFile())
            {
                // Adds a type 13 line of -2 units and zero amount to the sale event at location 1,
                // after its first line, and leaves ItemLocation's 28 unchanged.
                file.Insert("BusinessEventLine", new { BusinessEventId = 52, Type = 13, ItemId = 4, LocationId = 1, UnitCount = -2m, Amount = 0m });

                var rows = GetDetail(file).Where(r => r.BusinessEventId == 52).ToArray();

                // The opening 50 stays the same, so the sale takes it to 38 and the added line
                // takes it to 36 in a second row of event 52.
                Assert.Equal(new[] { -12d, -2 }, rows.Select(r => r.QuantityChanged));
                Assert.Equal(new[] { 38d, 36 }, rows.Select(r => r.OnHandQuantity));
            }
        }

        [Fact]
        public void GetItemsRegisterSummary_GivesTheStockBetweenMovementsPerLocation_NoLocationAtTheFirst()
        {
            using (var file = CreateFile())
            {
                // As of 16 July, the build of the 20th and the refund of the 25th are not yet
                // counted.
                var rows = new InventoryReportsService(file.CompanyFile)
                    .GetItemsRegisterSummary(new RfItemRegisterSummaryFilterProperties { AsOfDate = new DateTime(2026, 7, 16) })
                    .Cast<RptItemsRegisterSummary>().ToArray();

                // PART's line has no location and PART has no ItemLocation row, yet it is expected
                // under MAIN, location record 1.
                Assert.Equal(new[] { 4, 4, 5, 6 }, rows.Select(r => r.ItemId));
                Assert.Equal(new[] { "MAIN", "BACK", "MAIN", "MAIN" }, rows.Select(r => r.LocationIdentifier));
                // BOLT at MAIN is 50 - 12 = 38 and at BACK 30 - 2 = 28. The kit is still 0.
                Assert.Equal(new[] { 38d, 28, 0, 3 }, rows.Select(r => r.OnHandQuantity));
                Assert.Equal(new[] { 83.6m, 56, 0, 6 }, rows.Select(r => r.CurrentValue));
                // Average cost is value over quantity: 83.6 / 38 = 2.2, 56 / 28 = 2 and 6 / 3 = 2.
                // The kit, with 0 units, has none.
                Assert.Equal(new decimal?[] { 2.2m, 2, null, 2 }, rows.Select(r => r.AverageCost));
            }
        }

        [Fact]
        public void GetInventoryValueReconciliation_ItemValuesAsOfAMidMonthDate_MatchTheAccountBalance()
        {
            using (var file = CreateFile())
            {
                var rows = new InventoryReportsService(file.CompanyFile)
                    .GetInventoryValueReconciliation(new DateTime(2026, 7, 16))
                    .Cast<RptInventoryValueReconciliation>().ToArray();

                // Only items on asset account 13 appear, so PART, which has no asset account, is
                // missing.
                Assert.Equal(new[] { "BOLT", "KIT" }, rows.Select(r => r.ItemNumber));
                // QuantityOnHand is the stored current quantity, while the as-of quantity is 38 +
                // 28 = 66 for the bolt and 0 for the kit before its build.
                Assert.Equal(new double?[] { 46, 1 }, rows.Select(r => r.QuantityOnHand));
                Assert.Equal(new double?[] { 66, 0 }, rows.Select(r => r.QuantityOnHandAsOfDate));
                // 139.6 = 83.6 + 56, which matches the account balance on every row: 110 + 60 -
                // 26.4 - 4.
                Assert.Equal(new decimal?[] { 139.6m, 0 }, rows.Select(r => r.CurrentValue));
                Assert.All(rows, r => Assert.Equal(139.6m, r.AccountBalance));
            }
        }
    }
}
