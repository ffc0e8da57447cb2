/*
 * Checks the item purchase summary and detail reports of PurchasesReportsService over bills, a
 * purchase order and a purchase quote from two suppliers. CreateFile builds the documents, and
 * InsertBill adds each bill with its one line. GetDetail runs the detail report and sorts lines by
 * document number, so the asserts can compare fixed sequences. Bill statuses follow from
 * AppliedAmount against CachedAmount, and each filter is checked by which document numbers remain.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class ItemPurchasesTests
    {
        /// <summary>
        /// Suppliers 3 and 4; items 1 (Red) and 2 (Blue); location 1. Bills: 1 of supplier 3 (their
        /// invoice 7, 4 of item 1 for 100 at location 1, paid), 2 of supplier 3 (2 of item 2 for 200,
        /// part paid) and 3 of supplier 4 (3 of item 1 for 60, unpaid). Order 1 of supplier 3: 5 of
        /// item 1 for 125 at location 1. Quote 1 of supplier 4: 1 of item 2 for 90.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // The purchase order and the quote each have one line. The order's line is at location
            // 1, and the quote's line has no location.
            var file = new TestCompanyFile()
                .Insert("Card", new { RecordId = 3, CardType = 2, CardIdentifier = "SUP001", CompanyName = "Paper Co", IsIndividual = false })
                .Insert("Card", new { RecordId = 4, CardType = 2, CardIdentifier = "SUP002", CompanyName = "US Parts Inc", IsIndividual = false })
                .Insert("Item", new { RecordId = 1, ItemNumber = "WIDGET", ItemName = "Widget" })
                .Insert("Item", new { RecordId = 2, ItemNumber = "GADGET", ItemName = "Gadget" })
                .Insert("Location", new { RecordId = 1, Identifier = "MAIN", Name = "Main store" })
                .Insert("CustomList", new { RecordId = 1, ListType = 2, ListIndex = 0, Label = "Colour" })
                .Insert("CustomListValue", new { RecordId = 1, CustomListRecordId = 1, Value = "Red" })
                .Insert("CustomListValue", new { RecordId = 2, CustomListRecordId = 1, Value = "Blue" })
                .Insert("InventoryCustomListValue", new { ItemId = 1, CustomListValueId = 1 })
                .Insert("InventoryCustomListValue", new { ItemId = 2, CustomListValueId = 2 })
                .Insert("PurchaseOrder", new { RecordId = 1, CardId = 3, DateOccurred = "2026-07-03 00:00:00", Description = "PO1", CachedAmount = 125m })
                .Insert("PurchaseOrderLine", new { PurchaseOrderId = 1, ItemId = 1, UnitCount = 5m, Amount = 125m, LocationId = 1 })
                .Insert("PurchaseQuote", new { RecordId = 1, CardId = 4, DateOccurred = "2026-07-04 00:00:00", Description = "PQ1", CachedAmount = 90m })
                .Insert("PurchaseQuoteLine", new { PurchaseQuoteId = 1, ItemId = 2, UnitCount = 1m, Amount = 90m });
            // The arguments are id, supplier card, number, amount, applied amount, item, units and
            // location. Bill 1 is fully applied, bill 2 has 50 of 200 applied, and bill 3 has
            // nothing applied.
            InsertBill(file, 1, 3, "BILL1", 100m, 100m, 1, 4m, 1);
            InsertBill(file, 2, 3, "BILL2", 200m, 50m, 2, 2m, null);
            InsertBill(file, 3, 4, "BILL3", 60m, 0m, 1, 3m, null);
            return file;
        }

        /// <summary>
        /// Adds a purchase bill dated July of 2026 by appending the id as the day. Only bill 1 gets
        /// a supplier reference, "7"; the others get null.
        /// </summary>
        private static void InsertBill(TestCompanyFile file, int id, int cardId, string number, decimal amount, decimal applied, int itemId, decimal units, int? locationId)
        {
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)BusinessEventOfType.PurchaseBill, CardId = cardId, DateOccurred = "2026-07-0" + id + " 00:00:00", Description = number,
                CachedAmount = amount, AppliedAmount = applied, ReferenceForCard = id == 1 ? "7" : null
            });
            // The line amount equals the bill's CachedAmount.
            file.Insert("BusinessEventLine", new { BusinessEventId = id, ItemId = itemId, UnitCount = units, Amount = amount, LocationId = locationId });
        }

        private static RptItemPurchasesDetail[] GetDetail(TestCompanyFile file, RfItemPurchasesFilterProperties filter)
        {
            // Sorting by Number makes the ordinal positions used in the asserts fixed.
            return new PurchasesReportsService(file.CompanyFile).GetItemPurchasesDetail(filter).Cast<RptItemPurchasesDetail>().OrderBy(r => r.Number).ToArray();
        }

        [Fact]
        public void GetItemPurchasesSummary_TotalsEachItemsPurchasesPerSupplierAndLocationOverBillsOrdersAndQuotes()
        {
            using (var file = CreateFile())
            {
                // Sorting by item and then supplier fixes the order of the four groups.
                var rows = new PurchasesReportsService(file.CompanyFile).GetItemPurchasesSummary(new RfItemPurchasesFilterProperties())
                    .Cast<RptItemPurchasesSummary>().OrderBy(r => r.ItemId).ThenBy(r => r.SupplierId).ToArray();

                // Item 1 from supplier 3 totals bill 1 plus order 1: 4 + 5 = 9 units and 100 + 125
                // = 225. Supplier 4's quote counts too, giving item 2's 1 for 90.
                Assert.Equal(new[] { (1, 3, 9m, 225m), (1, 4, 3m, 60m), (2, 3, 2m, 200m), (2, 4, 1m, 90m) },
                    rows.Select(r => (r.ItemId, r.SupplierId, r.Quantity, r.PurchaseAmount)));
                // MAIN is location 1, the location of both bill 1's line and the order line.
                Assert.Equal(("Widget", "Paper Co", "MAIN", "Red"), (rows[0].ItemName, rows[0].SupplierName, rows[0].LocationIdentifier, rows[0].CustomList1));
            }
        }

        [Fact]
        public void GetItemPurchasesDetail_ReturnsEachPurchaseLineWithItsState()
        {
            using (var file = CreateFile())
            {
                var rows = GetDetail(file, new RfItemPurchasesFilterProperties());

                // Each Number is the Description set on the document.
                Assert.Equal(new[] { "BILL1", "BILL2", "BILL3", "PO1", "PQ1" }, rows.Select(r => r.Number));
                // Paid, Partial and Unpaid follow from the applied amounts 100 of 100, 50 of 200
                // and 0 of 60. The order reads Ordered, and the quote reads New.
                Assert.Equal(new[] { PurchaseReportStatus.Paid, PurchaseReportStatus.Partial, PurchaseReportStatus.Unpaid, PurchaseReportStatus.Ordered, PurchaseReportStatus.New },
                    rows.Select(r => r.Status));
                // The balance due on bill 2 is 200 − 50 = 150.
                Assert.Equal((200m, 150m), (rows[1].TotalAmount, rows[1].BalanceDue));
            }
        }

        [Fact]
        public void GetItemPurchasesDetail_EachStatus_ChoosesItsDocuments()
        {
            using (var file = CreateFile())
            {
                // Paid, Unpaid and Partial each pick one bill by how much of it is applied.
                // Invoiced takes every bill whatever its payment state. Ordered and Quoted take
                // the order and the quote, although the quote's own status reads New.
                Assert.Equal(new[] { "BILL1" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Paid }).Select(r => r.Number));
                Assert.Equal(new[] { "BILL3" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Unpaid }).Select(r => r.Number));
                Assert.Equal(new[] { "BILL2" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Partial }).Select(r => r.Number));
                Assert.Equal(new[] { "BILL1", "BILL2", "BILL3" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Invoiced }).Select(r => r.Number));
                Assert.Equal(new[] { "PO1" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Ordered }).Select(r => r.Number));
                Assert.Equal(new[] { "PQ1" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Quoted }).Select(r => r.Number));
            }
        }

        [Fact]
        public void GetItemPurchasesDetail_SupplierItemAmountAndCustomListFilters_KeepTheirLines()
        {
            using (var file = CreateFile())
            {
                // Item 1 appears on bill 1, bill 3 and the order.
                Assert.Equal(new[] { "BILL1", "BILL3", "PO1" }, GetDetail(file, new RfItemPurchasesFilterProperties { ItemIds = new[] { 1 } }).Select(r => r.Number));
                // Only 60 and 90 lie within 50 to 95; the amounts 100, 125 and 200 fall outside.
                Assert.Equal(new[] { "BILL3", "PQ1" }, GetDetail(file, new RfItemPurchasesFilterProperties { PurchaseAmountFrom = 50m, PurchaseAmountTo = 95m }).Select(r => r.Number));
                // Blue is item 2's value, which is on bill 2 and on the quote.
                Assert.Equal(new[] { "BILL2", "PQ1" }, GetDetail(file, new RfItemPurchasesFilterProperties { ItemFilterGroup = new RfItemFilterGroup { CustomListDesc1 = "Blue" } }).Select(r => r.Number));
            }
        }

        [Fact]
        public void GetItemPurchasesDetail_SupplierInvoiceAndEventNumberBounds_KeepTheirBills()
        {
            using (var file = CreateFile())
            {
                // Only bill 1 has a supplier reference, 7. An upper bound of 5 drops it and keeps
                // the bills that have no reference.
                Assert.Equal(new[] { "BILL2", "BILL3" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Invoiced, ItemSupplierInvoiceNumberTo = "5" }).Select(r => r.Number));
                // A lower bound of 5 keeps bill 1 and drops the bills that have no reference.
                Assert.Equal(new[] { "BILL1" }, GetDetail(file, new RfItemPurchasesFilterProperties { Status = PurchaseReportStatus.Invoiced, ItemSupplierInvoiceNumberFrom = "5" }).Select(r => r.Number));
                // Every document number here begins with a letter. With this all-digit upper
                // bound, the test expects no line at all.
                Assert.Empty(GetDetail(file, new RfItemPurchasesFilterProperties { EventIdTo = "12345678901" }));
            }
        }
    }
}
