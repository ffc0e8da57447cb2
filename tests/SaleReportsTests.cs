/*
 * Checks the customer sale detail, item sale detail and item sale summary reports of the sales
 * report service over a July range. Invoices are written as BusinessEvent rows, while orders and
 * quotes go to their own tables. InsertInvoice and InsertDocument each add a header and its item
 * lines, and the documents dated outside July test the date filter. The tests combine the status
 * filter, the salesperson and customer lists, the item filter and the grouping option, and compare
 * hand-worked quantities, amounts and costs of sale.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class SaleReportsTests
    {
        private static readonly DateTime July1 = new DateTime(2026, 7, 1);
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Customers 1 and 2, salesperson 5; item 1 (average cost 5) and item 2 (average cost 10). In
        /// July: invoice 1 of customer 1 by salesperson 5 (4 of item 1 for 100 and 10 tax, paid, cost
        /// 5 a unit), invoice 2 of customer 2 (2 of item 2 for 200 and 20 tax, 100 paid, 30-day terms,
        /// cost 9 a unit), order 1 of customer 2 (2 of item 1 for 60) and quote 1 of customer 1 (1 of
        /// item 2 for 120). Invoice 3 and quote 2 fall outside July.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // Average cost is value over quantity: item 1 is 50 / 10 = 5 and item 2 is 40 / 4 =
            // 10. Order and quote lines carry no unit cost, and their expected cost of sale
            // matches these averages.
            var file = new TestCompanyFile()
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS001", Name = "Smith", Name2 = "Jane", IsIndividual = true })
                .Insert("Card", new { RecordId = 2, CardType = 1, CardIdentifier = "CUS002", CompanyName = "Acme Pty Ltd", IsIndividual = false })
                .Insert("Card", new { RecordId = 5, CardType = 3, CardIdentifier = "EMP001", Name = "Brown", Name2 = "Tom", IsIndividual = true })
                .Insert("Item", new { RecordId = 1, ItemNumber = "WIDGET", ItemName = "Widget", QuantityOnHand = 10m, ValueOnHand = 50m })
                .Insert("Item", new { RecordId = 2, ItemNumber = "GADGET", ItemName = "Gadget", QuantityOnHand = 4m, ValueOnHand = 40m });
            // The tuple fields are item, units, amount, unit cost and location. Invoice 1 has 110
            // applied, its 100 plus 10 tax, so it is fully paid; invoice 2 has 100 of its 220
            // applied.
            InsertInvoice(file, 1, 1, 5, "2026-07-05", 100m, 10m, 110m, (1, 4m, 100m, 5m, 1));
            InsertInvoice(file, 2, 2, null, "2026-07-10", 200m, 20m, 100m, (2, 2m, 200m, 9m, 1));
            // Invoice 3 and quote 2 fall outside July and should not appear in any July report.
            InsertInvoice(file, 3, 1, null, "2026-08-15", 50m, 0m, 0m, (1, 2m, 50m, 5m, 1));
            InsertDocument(file, "SaleOrder", 1, 2, "2026-07-12", 60m, (1, 2m, 60m));
            InsertDocument(file, "SaleQuote", 1, 1, "2026-07-20", 120m, (2, 1m, 120m));
            InsertDocument(file, "SaleQuote", 2, 1, "2026-06-01", 30m, (2, 1m, 30m));
            return file;
        }

        /// <summary>
        /// Every invoice gets 30-day terms, which gives invoice 2 its due date 30 days after it was
        /// issued.
        /// </summary>
        private static void InsertInvoice(TestCompanyFile file, int id, int cardId, int? salesPersonId, string date, decimal amount, decimal tax, decimal applied,
            params (int Item, decimal Units, decimal Amount, decimal UnitCost, int Location)[] lines)
        {
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)BusinessEventOfType.CustomerInvoice, DocumentType = 66, CardId = cardId, SalesPersonId = salesPersonId,
                DateOccurred = date + " 00:00:00", Description = "INV" + id, CachedAmount = amount, CachedTaxAmount = tax, AppliedAmount = applied,
                TermsPaymentType = (int)TermsPaymentType.NumberOfDays, NumberOfDaysForBalanceDue = 30
            });
            foreach (var line in lines)
            {
                file.Insert("BusinessEventLine", new
                {
                    BusinessEventId = id, ItemId = line.Item, UnitCount = line.Units, line.Amount, line.UnitCost, LocationId = line.Location
                });
            }
        }

        private static void InsertDocument(TestCompanyFile file, string table, int id, int cardId, string date, decimal amount, params (int Item, decimal Units, decimal Amount)[] lines)
        {
            file.Insert(table, new { RecordId = id, DocumentType = 5, CardId = cardId, DateOccurred = date + " 00:00:00", Description = table + id, CachedAmount = amount });
            foreach (var line in lines)
            {
                // The line table and its key column follow the header table, and the cast to
                // object gives both anonymous types a common type for the conditional.
                file.Insert(table + "Line", table == "SaleOrder"
                    ? (object)new { SaleOrderId = id, ItemId = line.Item, UnitCount = line.Units, line.Amount }
                    : new { SaleQuoteId = id, ItemId = line.Item, UnitCount = line.Units, line.Amount });
            }
        }

        private static RptCustomerSaleDetail[] GetCustomerSaleDetail(TestCompanyFile file, SaleReportStatus status, int[] salePersons, int[] customers)
        {
            return new SalesReportsService(file.CompanyFile).GetCustomerSaleDetail(July1, July31, status, salePersons, customers).Cast<RptCustomerSaleDetail>().ToArray();
        }

        private static RptItemSaleDetail[] GetItemSaleDetail(TestCompanyFile file, SaleReportStatus status)
        {
            return new SalesReportsService(file.CompanyFile).GetItemSaleDetail(July1, July31, status).Cast<RptItemSaleDetail>().ToArray();
        }

        [Fact]
        public void GetCustomerSaleDetail_ReturnsTheLinesOfTheRangesInvoicesQuotesAndOrdersWithTheirState()
        {
            using (var file = CreateFile())
            {
                // A null salesperson or customer list keeps every document.
                var rows = GetCustomerSaleDetail(file, SaleReportStatus.All, null, null);

                // The customer detail lists invoices, then quotes, then orders, in the order
                // returned; the test does not sort them.
                Assert.Equal(new[] { "INV1", "INV2", "SaleQuote1", "SaleOrder1" }, rows.Select(r => r.DocumentNumber));
                Assert.Equal(new[] { SaleReportStatus.Closed, SaleReportStatus.Open, SaleReportStatus.Open, SaleReportStatus.Open }, rows.Select(r => r.Status));
                Assert.Equal((SaleReportType.InvoiceItems, "Widget", 4m, 100m, "Smith, Jane", "AUD"),
                    (rows[0].Type, rows[0].Item.Name, rows[0].Quantity, rows[0].Amount, rows[0].Customer.CardName, rows[0].Currency.Code));
                // The paid invoice has no due date, and invoice 2 is due 30 days after its date.
                Assert.Equal((DateTime?)null, rows[0].DueDate);
                Assert.Equal(new DateTime(2026, 8, 9), rows[1].DueDate);
            }
        }

        [Fact]
        public void GetCustomerSaleDetail_StatusAndLists_KeepTheirDocumentsAndEmptyListsKeepAll()
        {
            using (var file = CreateFile())
            {
                // Empty lists also keep every document, so only the status filter applies in these
                // first two checks.
                Assert.Equal(new[] { "INV1" }, GetCustomerSaleDetail(file, SaleReportStatus.Closed, new int[0], new int[0]).Select(r => r.DocumentNumber));
                Assert.Equal(new[] { "INV2", "SaleQuote1", "SaleOrder1" }, GetCustomerSaleDetail(file, SaleReportStatus.Open, new int[0], new int[0]).Select(r => r.DocumentNumber));
                // Only invoice 1 names salesperson 5, and customer 2 owns invoice 2 and order 1.
                Assert.Equal(new[] { "INV1" }, GetCustomerSaleDetail(file, SaleReportStatus.All, new[] { 5 }, new int[0]).Select(r => r.DocumentNumber));
                Assert.Equal(new[] { "INV2", "SaleOrder1" }, GetCustomerSaleDetail(file, SaleReportStatus.All, new int[0], new[] { 2 }).Select(r => r.DocumentNumber));
            }
        }

        [Fact]
        public void GetItemSaleDetail_ReturnsTheItemLinesWithTheirCostOfSale()
        {
            using (var file = CreateFile())
            {
                var rows = GetItemSaleDetail(file, SaleReportStatus.All);

                // The item detail puts the order before the quote, unlike the customer detail.
                Assert.Equal(new[] { "INV1", "INV2", "SaleOrder1", "SaleQuote1" }, rows.Select(r => r.EventId));
                // Invoices use the line's unit cost: 4 × 5 = 20, and 2 × 9 = 18 rather than item
                // 2's average of 10. The order (2 × 5) and the quote (1 × 10) use the item
                // averages.
                Assert.Equal(new[] { 20m, 18m, 10m, 10m }, rows.Select(r => r.CostOfSale));
                Assert.Equal(new[] { 100m, 200m, 60m, 120m }, rows.Select(r => r.SaleAmount.Value));
                Assert.Equal(new DateTime(2026, 8, 9), rows[1].DueDate);
                // Invoice 2 is partly paid and reports as OutstandingApplication here, where the
                // customer detail called it Open.
                Assert.Equal(SaleReportStatus.OutstandingApplication, rows[1].Status);
            }
        }

        [Fact]
        public void GetItemSaleDetail_InvoiceStatuses_KeepTheirInvoices()
        {
            using (var file = CreateFile())
            {
                Assert.Equal(new[] { "INV1" }, GetItemSaleDetail(file, SaleReportStatus.InvoicePaid).Select(r => r.EventId));
                Assert.Equal(new[] { "INV2" }, GetItemSaleDetail(file, SaleReportStatus.InvoiceNonPaid).Select(r => r.EventId));
                // InvoicePaidOrQuote adds the quote to the paid invoice but leaves out the order.
                Assert.Equal(new[] { "INV1", "SaleQuote1" }, GetItemSaleDetail(file, SaleReportStatus.InvoicePaidOrQuote).Select(r => r.EventId));
            }
        }

        [Fact]
        public void GetItemSaleSummary_TotalsEachItemAndCustomer()
        {
            using (var file = CreateFile())
            {
                // A second July invoice of item 1 to customer 1 merges into that pair's row.
                InsertInvoice(file, 4, 1, null, "2026-07-25", 50m, 0m, 0m, (1, 2m, 50m, 5m, 1));

                var rows = new SalesReportsService(file.CompanyFile).GetItemSaleSummary(July1, July31, SaleReportStatus.All, null).Records
                    .OrderBy(r => r.ItemId).ThenBy(r => r.CustomerId).ToArray();

                // There is one row per item and customer pair, sorted here by item and then by
                // customer.
                Assert.Equal(new[] { (1, 1), (1, 2), (2, 1), (2, 2) }, rows.Select(r => (r.ItemId.Value, r.CustomerId.Value)));
                // Item 1 to customer 1 adds 4 + 2 units, 100 + 50 in sales and 20 + 10 in cost.
                // Each other pair comes from one document: the order, the quote and invoice 2.
                Assert.Equal(new[] { 6m, 2m, 1m, 2m }, rows.Select(r => r.Quantity));
                Assert.Equal(new[] { 150m, 60m, 120m, 200m }, rows.Select(r => r.SaleAmount.Value));
                Assert.Equal(new[] { 30m, 10m, 10m, 18m }, rows.Select(r => r.CostOfSale));
            }
        }

        [Fact]
        public void GetItemSaleSummary_CustomerOnly_TotalsAnItemsSalesToACustomerOverItsLocations()
        {
            using (var file = CreateFile())
            {
                // The same invoice at location 2 splits item 1's sales to customer 1 across two
                // locations.
                InsertInvoice(file, 4, 1, null, "2026-07-25", 50m, 0m, 0m, (1, 2m, 50m, 5m, 2));
                var service = new SalesReportsService(file.CompanyFile);

                var byLocation = service.GetItemSaleSummary(July1, July31, SaleReportStatus.Invoices, new RfItemSaleSummaryFilterProperties { ItemFilters = new[] { 1 } });
                var customerOnly = service.GetItemSaleSummary(July1, July31, SaleReportStatus.Invoices,
                    new RfItemSaleSummaryFilterProperties { ItemFilters = new[] { 1 }, ItemGroupBy = RptItemSaleSummaryFilterProperties.ItemGroupBy.CustomerOnly });

                // Without a grouping option, rows split by location: 4 units at location 1 and 2
                // at location 2. The Invoices status leaves out order 1, which also sells item 1.
                Assert.Equal(new[] { 4m, 2m }, byLocation.Records.Select(r => r.Quantity));
                // CustomerOnly merges the two locations into one row of 4 + 2 = 6.
                Assert.Equal(new[] { 6m }, customerOnly.Records.Select(r => r.Quantity));
            }
        }
    }
}
