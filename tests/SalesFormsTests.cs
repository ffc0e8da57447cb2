/*
 * Builds one small company file per test and checks the sales forms that SalesFormsService
 * produces from it: the pre-printed item invoice, the sale order printed on the same form, the
 * service invoice, and the payment-options invoice. CreateFile fills the tables through
 * InsertInvoice and InsertLine. Forms builds the filter naming which form type and which record
 * ids to print. Each test disposes its file, so no state is shared between tests. Most expected
 * values are sums of the seeded amounts, such as 150 ex tax plus 10 GST giving a total of 160.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Item;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Service;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class SalesFormsTests
    {
        /// <summary>
        /// Record ids of the two seeded tax codes, which lines use as TaxCodeId; only GST-coded
        /// lines get tax components.
        /// </summary>
        private const int Gst = 1;
        private const int Free = 2;

        /// <summary>
        /// Company "Acme Books" (licence region 61, GST reported quarterly); tax codes GST (10%) and
        /// FRE. Item invoice 1 (150 and 10 tax): 2 of item 1 for 100 with 10 GST, 2 of item 2 for 50
        /// free of tax, and a heading. Service invoice 2 (340 and 24 tax): a heading, 200 with 20
        /// GST, 40 with 4 GST, a subtotal and 100 free of tax. Order 1: 1 of item 1 for 50 with 5 tax.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // The individual card with Name2 "Jane" and Name "Smith" is what the item invoice test
            // expects as "Jane Smith".
            var file = new TestCompanyFile()
                .Insert("Company", new { CompanyName = "Acme Books", ABN = "12 345 678 901" })
                .Insert("Licence", new { ComplianceRegion = 61, DataFileGuid = "0f8fad5b-d9cb-469f-a165-70867728950e" })
                .Insert("BaslinkOption", new { GstreportingFreq = 3 })
                .Insert("TaxCode", new { RecordId = Gst, Code = "GST", Description = "Goods and services tax", Rate = 10.0 })
                .Insert("TaxCode", new { RecordId = Free, Code = "FRE", Description = "Tax free", Rate = 0.0 })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS001", Name = "Smith", Name2 = "Jane", IsIndividual = true })
                .Insert("Item", new { RecordId = 1, ItemNumber = "WIDGET", ItemName = "Widget" })
                .Insert("Item", new { RecordId = 2, ItemNumber = "GADGET", ItemName = "Gadget" });
            // The invoice's cached amount and tax must agree with its lines: 100 + 50 ex tax and
            // 10 GST for invoice 1, 200 + 40 + 100 and 20 + 4 for invoice 2.
            InsertInvoice(file, 1, "INV001", 150m, 10m);
            InsertLine(file, 1, 1, null, "Widgets", 1, 2m, 100m, Gst, 10m);
            InsertLine(file, 2, 1, null, "Gadgets", 2, 2m, 50m, Free, null);
            // Heading and subtotal lines pass nulls, so they carry no item, units or tax, and
            // InsertLine stores their amount as 0.
            InsertLine(file, 3, 1, BusinessEventLineTypes.Heading, "Parts", null, null, null, null, null);
            InsertInvoice(file, 2, "INV002", 340m, 24m);
            InsertLine(file, 4, 2, BusinessEventLineTypes.Heading, "Labour", null, null, null, null, null);
            InsertLine(file, 5, 2, null, "Install", null, 1m, 200m, Gst, 20m);
            InsertLine(file, 6, 2, null, "Travel", null, 1m, 40m, Gst, 4m);
            InsertLine(file, 7, 2, BusinessEventLineTypes.TotalLabel, "Subtotal", null, null, null, null, null);
            InsertLine(file, 8, 2, null, "Design", null, 1m, 100m, Free, null);
            // The sale order keeps its tax as TaxAmount on the order line rather than as a
            // TaxTransactionComponent row, which the sale order test relies on.
            file.Insert("SaleOrder", new { RecordId = 1, DocumentType = 5, CardId = 1, DateOccurred = "2026-07-07 00:00:00", Description = "SO001", CachedAmount = 50m, CachedTaxAmount = 5m })
                .Insert("SaleOrderLine", new { SaleOrderId = 1, ItemId = 1, UnitCount = 1m, Amount = 50m, TaxCodeId = Gst, TaxAmount = 5m });
            return file;
        }

        private static void InsertInvoice(TestCompanyFile file, int id, string number, decimal amount, decimal tax)
        {
            // Every invoice goes to card 1, is due 30 days after it occurs, and gets a Uid made by
            // appending the id to a 35-character prefix, so single-digit ids give distinct
            // 36-character GUID strings.
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)BusinessEventOfType.CustomerInvoice, CardId = 1, DateOccurred = "2026-07-05 00:00:00", Description = number,
                CachedAmount = amount, CachedTaxAmount = tax, TermsPaymentType = (int)TermsPaymentType.NumberOfDays, NumberOfDaysForBalanceDue = 30,
                Uid = "7c9e6679-7425-40de-944b-e07fc1f90ae" + id
            });
        }

        private static void InsertLine(TestCompanyFile file, int id, int invoiceId, BusinessEventLineTypes? type, string description, int? itemId, decimal? units,
            decimal? amount, int? taxCodeId, decimal? tax)
        {
            // Type is null for ordinary charge lines and set only for headings and subtotal
            // labels.
            file.Insert("BusinessEventLine", new
            {
                RecordId = id, BusinessEventId = invoiceId, Type = (int?)type, Description = description, ItemId = itemId, UnitCount = units,
                Amount = amount ?? 0m, PercentDiscount = 0m, TaxCodeId = taxCodeId
            });
            // A tax amount becomes an Addition component on the line's tax code; lines without
            // one, such as the FRE lines, produce no tax line on the form.
            if (tax.HasValue)
            {
                file.Insert("TaxTransactionComponent", new { BusinessEventLineId = id, TaxCodeId = taxCodeId, Type = (int)TaxTransactionComponentType.Addition, Amount = tax });
            }
        }

        private static FormFilterParameters Forms(InvoiceFormType type, params int[] ids)
        {
            // The ids are the record ids of the invoices or orders to print; the form type chooses
            // between invoices and sale orders.
            return new FormFilterParameters { InvoiceFormType = type, FormIds = ids };
        }

        [Fact]
        public void GetPrePrintedItemInvoice_PrintsTheHeaderLinesTaxLinesAndTotals()
        {
            using (var file = CreateFile())
            {
                var parameters = Forms(InvoiceFormType.TaxInvoice, 1);
                parameters.CompanyInfo = file.CompanyFile.Company;

                var header = (FrmItemInvoiceHeader)Assert.Single(new SalesFormsService(file.CompanyFile).GetPrePrintedItemInvoice(parameters));
                var lines = header.ItemInvoiceLines.Cast<FrmPrePrintedItemLineInvoice>().ToArray();

                // Total 160 is 150 ex tax plus 10 tax, and the 4 units are 2 widgets plus 2
                // gadgets, with the heading adding nothing.
                Assert.Equal(("INV001", "Jane Smith", 160m, 150m, 160m, 10m, 4m), (header.InvoiceNo, header.CardName, header.Total, header.ExSubtotal, header.IncSubtotal, header.TaxSubtotal, header.TotalQty_Units));
                Assert.Equal(new[] { InvLineType.Item, InvLineType.Item, InvLineType.Heading }, lines.Select(l => l.LineType));
                // 110 is the widget line's 100 plus its 10 GST component; the heading has no
                // amount at all.
                Assert.Equal(new decimal?[] { 110m, 50m, null }, lines.Select(l => l.IncAmount));
                Assert.Equal(("WIDGET", "GST", 10m), (lines[0].ItemNo, lines[0].TaxCode, lines[0].LineTax.Value));
                var taxLine = (FrmInvoiceTaxLine)Assert.Single(header.InvoiceTaxLines);
                // Only the GST line has a component, so a single tax line appears, with the widget
                // line's 100 as its sales value.
                Assert.Equal(("Goods and services tax", 10.0, 10m, 100m), (taxLine.TaxCodeDescription, taxLine.TaxRate.Value, taxLine.TaxTotal.Value, taxLine.SalesValue.Value));
                // The GST reporting frequency comes from the BaslinkOption row and is read as a
                // short.
                Assert.Equal(("Acme Books", (short)3), (header.CompanyName, header.BASGSTFreq));
            }
        }

        [Fact]
        public void GetPrePrintedItemInvoice_IncPrice_IsTheAmountWithTaxPerUnitWithAndWithoutTaxComponents()
        {
            using (var file = CreateFile())
            {
                file.Insert("BusinessEventLine", new { RecordId = 9, BusinessEventId = 1, Description = "Gadgets", ItemId = 2, UnitCount = 2m, Amount = 21.6m, PercentDiscount = 10m, TaxCodeId = Free });

                var header = (FrmItemInvoiceHeader)new SalesFormsService(file.CompanyFile).GetPrePrintedItemInvoice(Forms(InvoiceFormType.TaxInvoice, 1)).Single();

                // Expected prices: 110 / 2 = 55, 50 / 2 = 25, and 21.6 / 2 = 10.8, which is 12
                // before the 10% discount.
                Assert.Equal(new decimal?[] { 55m, 25m, 12m }, header.ItemInvoiceLines.Cast<FrmPrePrintedItemLineInvoice>().Where(l => l.LineType == InvLineType.Item).Select(l => l.IncPrice));
            }
        }

        [Fact]
        public void GetPrePrintedItemInvoice_SaleOrder_PrintsTheOrderWithTheTaxOfItsLines()
        {
            using (var file = CreateFile())
            {
                var header = (FrmItemInvoiceHeader)Assert.Single(new SalesFormsService(file.CompanyFile).GetPrePrintedItemInvoice(Forms(InvoiceFormType.SaleOrder, 1)));
                var line = (FrmPrePrintedItemLineInvoice)Assert.Single(header.ItemInvoiceLines);

                // 55 is the order line's 50 plus its 5 TaxAmount; with one unit, the price per
                // unit equals the line amount.
                Assert.Equal(("SO001", 55m, 55m, 5m), (header.InvoiceNo, line.IncAmount.Value, line.IncPrice.Value, header.TaxSubtotal.Value));
            }
        }

        [Fact]
        public void GetServiceInvoice_SumsTheChargesIntoTheSubtotalLinesAndTheHeader()
        {
            using (var file = CreateFile())
            {
                var header = (FrmServiceInvoiceHeader)Assert.Single(new SalesFormsService(file.CompanyFile).GetServiceInvoice(Forms(InvoiceFormType.Sales, 2)));
                var lines = header.ServiceInvoiceLines.Cast<FrmServiceInvoiceLine>().ToArray();

                // The TotalLabel line prints as a SubTotal line, and the heading keeps its place
                // first.
                Assert.Equal(new[] { InvLineType.Heading, InvLineType.Item, InvLineType.Item, InvLineType.SubTotal, InvLineType.Item }, lines.Select(l => l.LineType));
                // The subtotal sums the two charges above it: 200 + 40 = 240 ex tax and 20 + 4 =
                // 24 tax.
                Assert.Equal((240m, 24m), (lines[3].ExAmount.Value, lines[3].LineTax.Value));
                // The header adds the free-of-tax 100 after the subtotal: 340 ex tax, plus 24 tax,
                // gives 364.
                Assert.Equal((340m, 364m, 24m), (header.ExSubtotal.Value, header.IncSubtotal.Value, header.TaxSubtotal.Value));
                Assert.Equal(("Acme Books", "12 345 678 901"), (header.CompanyName, header.ABN));
                Assert.Equal(new[] { 10.0 }, header.InvoiceTaxLines.Select(t => t.TaxRate.Value));
            }
        }

        [Fact]
        public void GetPaymentOptionsInvoice_GivesThePaymentDetailsOnlyWithElectronicPayments()
        {
            using (var file = CreateFile())
            {
                var service = new SalesFormsService(file.CompanyFile);

                // Both invoices are requested once with electronic payments on and once with them
                // off.
                var on = service.GetPaymentOptionsInvoice(Forms(InvoiceFormType.TaxInvoice, 1, 2), true).ToArray();
                var off = service.GetPaymentOptionsInvoice(Forms(InvoiceFormType.TaxInvoice, 1, 2), false).ToArray();

                Assert.Equal(new[] { ("001", "999999"), ("002", "999999") }, on.Select(h => (h.CRN, h.BillerCode)));
                // With electronic payments off, both fields are empty strings rather than null.
                Assert.All(off, h => Assert.Equal((string.Empty, string.Empty), (h.CRN, h.BillerCode)));
            }
        }
    }
}
