/*
 * Checks the inventory reports of InventoryReportsService against one small company file built by
 * CreateFile: the item list summary, and the inventory analysis summary and detail. Each test
 * opens a fresh file in a using block and runs one report through the service. It casts the
 * records to that report's row type and compares the rows with values that follow from the
 * fixture. The expected quantities trace back to the unit sizes, the location quantities and the
 * order lines set up in CreateFile.
 */
using System.Linq;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.API.Inventory;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class InventoryTests
    {
        /// <summary>
        /// A multi-location licence; supplier 3; locations 1 and 2. Widget 1 (red) is bought from
        /// supplier 3, sold and inventoried, with 10 at location 1 and 5 at location 2; gadget 2 is
        /// only sold and has none; part 3 is inventoried with 4 at no location. The widget is large
        /// too; a sale order commits 3 at location 1, and an open purchase order orders 8 and 4
        /// at location 2 on two lines, of which 2 are received on the first.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            return new TestCompanyFile()
                .Insert("Licence", new { ComplianceRegion = 1, ProductCode = 2 })
                .Insert("Card", new { RecordId = 3, CardType = 2, CardIdentifier = "SUP1", CompanyName = "Paper Co", IsIndividual = false })
                .Insert("Location", new { RecordId = 1, Identifier = "MAIN" })
                .Insert("Location", new { RecordId = 2, Identifier = "BACK" })
                .Insert("Item", new { RecordId = 1, ItemNumber = "WIDGET", QuantityOnHand = 15m })
                .Insert("Item", new { RecordId = 2, ItemNumber = "GADGET", QuantityOnHand = 0m })
                .Insert("Item", new { RecordId = 3, ItemNumber = "PART", QuantityOnHand = 4m })
                .Insert("PurchasedItem", new { RecordId = 1, SupplierId = 3, NumberItemsPerBuyingUnit = 5m })
                .Insert("SoldItem", new { RecordId = 1, NumberItemsPerSellingUnit = 2m })
                .Insert("SoldItem", new { RecordId = 2 })
                .Insert("InventoriedItem", new { RecordId = 1 })
                .Insert("InventoriedItem", new { RecordId = 3 })
                .Insert("ItemLocation", new { ItemId = 1, LocationId = 1, QuantityOnHand = 10m })
                .Insert("ItemLocation", new { ItemId = 1, LocationId = 2, QuantityOnHand = 5m })
                .Insert("CustomList", new { RecordId = 1, ListType = 2, ListIndex = 0, Label = "Colour" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "Red" })
                .Insert("InventoryCustomListValue", new { ItemId = 1, CustomListValueId = 1 })
                .Insert("CustomList", new { RecordId = 2, ListType = 2, ListIndex = 1, Label = "Size" })
                .Insert("CustomListValue", new { RecordId = 2, CustomListRecordId = 2, Value = "Large" })
                .Insert("InventoryCustomListValue", new { ItemId = 1, CustomListValueId = 2 })
                .Insert("SaleOrder", new { RecordId = 1, DocumentType = 5, CardId = 3, DateOccurred = "2026-07-01 00:00:00" })
                .Insert("SaleOrderLine", new { SaleOrderId = 1, ItemId = 1, UnitCount = 3m, Amount = 30m, LocationId = 1 })
                .Insert("PurchaseOrder", new { RecordId = 1, CardId = 3, DateOccurred = "2026-07-02 00:00:00" })
                .Insert("PurchaseOrderLine", new { RecordId = 1, PurchaseOrderId = 1, ItemId = 1, UnitCount = 8m, Amount = 80m, LocationId = 2 })
                .Insert("PurchaseOrderLine", new { RecordId = 2, PurchaseOrderId = 1, ItemId = 1, UnitCount = 4m, Amount = 40m, LocationId = 2 })
                .Insert("BusinessEvent", new { RecordId = 1, Type = 4, CardId = 3, DateOccurred = "2026-07-03 00:00:00" })
                .Insert("BusinessEventLine", new { BusinessEventId = 1, ItemId = 1, UnitCount = 2m, Amount = 20m, PurchaseOrderItemLineId = 1 });
        }

        /// <summary>
        /// Runs the item list summary with the given filter and keeps the rows in the order the
        /// service returns them, so the sequence asserts that use it also check that order.
        /// </summary>
        private static RptItemListSummary[] GetItemList(TestCompanyFile file, RfItemListSummaryFilterProperties filter)
        {
            return new InventoryReportsService(file.CompanyFile).GetItemListSummary(filter).Records.Cast<RptItemListSummary>().ToArray();
        }

        [Fact]
        public void GetItemListSummary_GivesEachItemPerLocationWithItsKindsAndQuantity()
        {
            using (var file = CreateFile())
            {
                // The composite is kept, not just its records, because HasMultipleLocations and
                // CustomLists are read from it.
                var composite = new InventoryReportsService(file.CompanyFile).GetItemListSummary(new RfItemListSummaryFilterProperties());
                var rows = composite.Records.Cast<RptItemListSummary>().ToArray();

                // The fixture has two Location rows, and the composite reports multiple locations.
                Assert.True(composite.HasMultipleLocations);
                // GADGET is absent because it has 0 on hand and the default filter leaves zero
                // quantities out. WIDGET appears once for each of its ItemLocation rows, and PART,
                // which has no location rows, appears once.
                Assert.Equal(new[] { "PART", "WIDGET", "WIDGET" }, rows.Select(r => r.ItemNumber));
                Assert.Equal(new decimal?[] { 4m, 10m, 5m }, rows.Select(r => r.QuantityOnHand));
                // PART's row has no location, so the null-conditional yields null for it.
                Assert.Equal(new[] { null, "MAIN", "BACK" }, rows.Select(r => r.Location?.Identifier));
                // Red is the widget's value in the list at ListIndex 0, and it is reported as
                // CustomList1.
                Assert.Equal("Red", rows[1].CustomList1);
                // The cast to the composite type reaches the defined custom lists, expected in
                // ListIndex order: Colour at 0, Size at 1.
                Assert.Equal(new[] { "Colour", "Size" }, ((RptItemListSummaryComposite)composite).CustomLists.Select(l => l.Label));
            }
        }

        [Fact]
        public void GetItemListSummary_ZeroQuantitiesItemKindAndSupplierFilters_KeepTheirItems()
        {
            using (var file = CreateFile())
            {
                // With zero quantities kept, GADGET comes back even though it has 0 on hand.
                Assert.Contains("GADGET", GetItemList(file, new RfItemListSummaryFilterProperties { IncludeZeroQuantities = true }).Select(r => r.ItemNumber));
                // SoldItems keeps only items that have a SoldItem row, items 1 and 2, so PART
                // drops out. GADGET stays because zero quantities are kept here as well.
                Assert.Equal(new[] { "GADGET", "WIDGET", "WIDGET" },
                    GetItemList(file, new RfItemListSummaryFilterProperties { IncludeZeroQuantities = true, IncludeItems = IncludeItems.SoldItems }).Select(r => r.ItemNumber));
                // Inventoried keeps items 1 and 3. GADGET is absent because zero quantities are
                // excluded by default.
                Assert.Equal(new[] { "PART", "WIDGET", "WIDGET" }, GetItemList(file, new RfItemListSummaryFilterProperties { IncludeItems = IncludeItems.Inventoried }).Select(r => r.ItemNumber));
                // Only item 1 has supplier 3 on its PurchasedItem row, and it appears once for
                // each of its two locations.
                Assert.Equal(new[] { 1, 1 }, GetItemList(file, new RfItemListSummaryFilterProperties { SupplierFilters = new[] { 3 } }).Select(r => r.Id));
            }
        }

        [Fact]
        public void GetAnalyseInventorySummary_GivesEachItemAndLocationWithItsQuantities()
        {
            using (var file = CreateFile())
            {
                var composite = new InventoryReportsService(file.CompanyFile).GetAnalyseInventorySummary(new RfAnalyseInventorySummaryFilterProperties());
                // Sorting by item and then location makes the asserts independent of the order the
                // service returns rows.
                var rows = composite.Records.Cast<RptAnalyseInventorySummary>().OrderBy(r => r.ItemId).ThenBy(r => r.LocationId).ToArray();

                // Part 3 is kept at no location, so it stands at the primary location 1.
                Assert.Equal(new[] { (1, 1), (1, 2), (3, 1) }, rows.Select(r => (r.ItemId, r.LocationId)));
                // Item 1's quantities come per location from ItemLocation; PART's 4 comes from its
                // Item row.
                Assert.Equal(new[] { 10m, 5m, 4m }, rows.Select(r => r.OnHand));
                // Ordered in packs of 5 and sold in pairs: on order and committed are in items.
                Assert.Equal(new[] { 0m, 50m, 0m }, rows.Select(r => r.OnOrder));
                // The sale order's 3 selling units at location 1, at 2 items per selling unit,
                // give 6.
                Assert.Equal(new[] { 6m, 0m, 0m }, rows.Select(r => r.Committed));
                // Each expected value equals on hand less committed plus on order: 10 − 6 + 0 = 4,
                // 5 − 0 + 50 = 55, and 4 − 0 + 0 = 4.
                Assert.Equal(new[] { 4m, 55m, 4m }, rows.Select(r => r.Available));
                // After sorting, rows[1] is item 1 at location 2.
                Assert.Equal("BACK", rows[1].Location.Identifier);
            }
        }

        [Fact]
        public void GetAnalyseInventorySummary_TwoCustomListFilters_KeepTheItemWithBothValues()
        {
            using (var file = CreateFile())
            {
                // Red sits in the list at ListIndex 0 and Large in the list at ListIndex 1. Item 1
                // holds both values, and no other item has any custom list value.
                var filter = new RfAnalyseInventorySummaryFilterProperties { ItemFilterGroup = new RfItemFilterGroup { CustomListDesc1 = "Red", CustomListDesc2 = "Large" } };

                var rows = new InventoryReportsService(file.CompanyFile).GetAnalyseInventorySummary(filter).Records.Cast<RptAnalyseInventorySummary>();

                // The one matching item gives two rows, one for each of its locations.
                Assert.Equal(new[] { 1, 1 }, rows.Select(r => r.ItemId));
            }
        }

        [Fact]
        public void GetAnalyseInventoryDetail_GivesEachOrderOfAnItemWithItsQuantitiesAtItsLocation()
        {
            using (var file = CreateFile())
            {
                // Called without a filter, so every order line in the fixture is considered.
                var rows = new InventoryReportsService(file.CompanyFile).GetAnalyseInventoryDetail().Records.Cast<RptAnalyseInventoryDetail>().ToArray();

                // The purchase order's two lines at location 2 are one row, less the 2 received.
                Assert.Equal(new[] { (1, 6.0, 0.0), (2, 0.0, 50.0) }, rows.Select(r => (r.LocationId, r.Committed, r.OnOrder)));
                // Both the sale order and the purchase order use card 3, whose company name is
                // Paper Co.
                Assert.Equal(new[] { "Paper Co", "Paper Co" }, rows.Select(r => r.Name));
                // OnHand here is the item's total of 15 from its Item row, not the quantity at the
                // row's location.
                Assert.All(rows, r => Assert.Equal(15.0, r.OnHand));
            }
        }
    }
}
