using System.Linq;
using VALNEVIK.Huxley.Report.API.Entities;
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
        /// only sold and has none; part 3 is inventoried with 4 at no location.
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
                .Insert("PurchasedItem", new { RecordId = 1, SupplierId = 3 })
                .Insert("SoldItem", new { RecordId = 1 })
                .Insert("SoldItem", new { RecordId = 2 })
                .Insert("InventoriedItem", new { RecordId = 1 })
                .Insert("InventoriedItem", new { RecordId = 3 })
                .Insert("ItemLocation", new { ItemId = 1, LocationId = 1, QuantityOnHand = 10m })
                .Insert("ItemLocation", new { ItemId = 1, LocationId = 2, QuantityOnHand = 5m })
                .Insert("CustomList", new { RecordId = 1, ListType = 2, ListIndex = 0, Label = "Colour" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "Red" })
                .Insert("InventoryCustomListValue", new { ItemId = 1, CustomListValueId = 1 });
        }

        private static RptItemListSummary[] GetItemList(TestCompanyFile file, RfItemListSummaryFilterProperties filter)
        {
            return new InventoryReportsService(file.CompanyFile).GetItemListSummary(filter).Records.Cast<RptItemListSummary>().ToArray();
        }

        [Fact]
        public void GetItemListSummary_GivesEachItemPerLocationWithItsKindsAndQuantity()
        {
            using (var file = CreateFile())
            {
                var composite = new InventoryReportsService(file.CompanyFile).GetItemListSummary(new RfItemListSummaryFilterProperties());
                var rows = composite.Records.Cast<RptItemListSummary>().ToArray();

                Assert.True(composite.HasMultipleLocations);
                Assert.Equal(new[] { "PART", "WIDGET", "WIDGET" }, rows.Select(r => r.ItemNumber));
                Assert.Equal(new decimal?[] { 4m, 10m, 5m }, rows.Select(r => r.QuantityOnHand));
                Assert.Equal(new[] { null, "MAIN", "BACK" }, rows.Select(r => r.Location?.Identifier));
                Assert.Equal("Red", rows[1].CustomList1);
                Assert.Equal("Colour", ((RptItemListSummaryComposite)composite).CustomLists.Single().Label);
            }
        }

        [Fact]
        public void GetItemListSummary_ZeroQuantitiesItemKindAndSupplierFilters_KeepTheirItems()
        {
            using (var file = CreateFile())
            {
                Assert.Contains("GADGET", GetItemList(file, new RfItemListSummaryFilterProperties { IncludeZeroQuantities = true }).Select(r => r.ItemNumber));
                Assert.Equal(new[] { "GADGET", "WIDGET", "WIDGET" },
                    GetItemList(file, new RfItemListSummaryFilterProperties { IncludeZeroQuantities = true, IncludeItems = IncludeItems.SoldItems }).Select(r => r.ItemNumber));
                Assert.Equal(new[] { "PART", "WIDGET", "WIDGET" }, GetItemList(file, new RfItemListSummaryFilterProperties { IncludeItems = IncludeItems.Inventoried }).Select(r => r.ItemNumber));
                Assert.Equal(new[] { 1, 1 }, GetItemList(file, new RfItemListSummaryFilterProperties { SupplierFilters = new[] { 3 } }).Select(r => r.Id));
            }
        }
    }
}
