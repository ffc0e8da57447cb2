/*
 * Checks the receivables ageing detail and summary of the sales report service on two customers,
 * three invoices, a credit note, two receipts and a settlement that sets the credit note against
 * an invoice. CreateFile records each document's AppliedAmount as everything ever applied to it.
 * Each application event carries one line per document it touches, so a balance as of a date must
 * add back any application dated after that date. GetLines sorts the detail rows by document id,
 * and some tests first add invoices with ids 8 and 9.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class ReceivablesAgeingTests
    {
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Customers 1 and 2. Invoice 1 of customer 1 (20 July, 100, due in 30 days); invoice 2 of
        /// customer 1 (10 June, 200, due in 30 days) paid 50 on 30 June and 100 on 5 August; invoice
        /// 3 of customer 2 (15 April, 300, due in 30 days) and credit note 4 (5 July, -80) settled
        /// against it on 10 July.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            var file = new TestCompanyFile()
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS001", Name = "Smith", Name2 = "Jane", IsIndividual = true })
                .Insert("Card", new { RecordId = 2, CardType = 1, CardIdentifier = "CUS002", CompanyName = "Acme Pty Ltd", IsIndividual = false });
            InsertDocument(file, 1, BusinessEventOfType.CustomerInvoice, 1, "2026-07-20", 100m, 0m);
            InsertDocument(file, 2, BusinessEventOfType.CustomerInvoice, 1, "2026-06-10", 200m, 150m);
            // Invoice 3's 80 applied and the credit note's -80 are the two sides of settlement 7,
            // which leaves the credit note at zero.
            InsertDocument(file, 3, BusinessEventOfType.CustomerInvoice, 2, "2026-04-15", 300m, 80m);
            InsertDocument(file, 4, BusinessEventOfType.CustomerCreditNote, 2, "2026-07-05", -80m, -80m);
            InsertApplication(file, 5, BusinessEventOfType.ReceivePayment, 1, "2026-06-30", (2, BusinessEventLineTypes.CustomerInvoiceCardAccount, 50m));
            InsertApplication(file, 6, BusinessEventOfType.ReceivePayment, 1, "2026-08-05", (2, BusinessEventLineTypes.CustomerInvoiceCardAccount, 100m));
            // The settlement has one line per document, with opposite signs for the invoice and
            // the credit note.
            InsertApplication(file, 7, BusinessEventOfType.SettleSaleReturn, 2, "2026-07-10",
                (3, BusinessEventLineTypes.CustomerInvoiceCardAccount, 80m), (4, BusinessEventLineTypes.CustomerCreditNoteCardAccount, -80m));
            return file;
        }

        private static void InsertDocument(TestCompanyFile file, int id, BusinessEventOfType type, int cardId, string date, decimal amount, decimal applied)
        {
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)type, CardId = cardId, DateOccurred = date + " 00:00:00", Description = "DOC" + id, CachedAmount = amount,
                AppliedAmount = applied, TermsPaymentType = (int)TermsPaymentType.NumberOfDays, NumberOfDaysForBalanceDue = 30
            });
        }

        /// <summary>
        /// The params array lets one event apply to several documents; each line's AppliedEventId
        /// names the document it settles.
        /// </summary>
        private static void InsertApplication(TestCompanyFile file, int id, BusinessEventOfType type, int cardId, string date,
            params (int Document, BusinessEventLineTypes LineType, decimal Amount)[] lines)
        {
            file.Insert("BusinessEvent", new { RecordId = id, Type = (int)type, CardId = cardId, DateOccurred = date + " 00:00:00", Description = "APP" + id });
            foreach (var line in lines)
            {
                file.Insert("BusinessEventLine", new { BusinessEventId = id, Type = (int)line.LineType, line.Amount, AppliedEventId = line.Document });
            }
        }

        private static RptReceivablesReconciliationDetailInvoiceLines[] GetLines(TestCompanyFile file, DateTime asOfDate, bool useInvoiceTerms, bool include0Balances)
        {
            return new SalesReportsService(file.CompanyFile).GetAgeingDetail(asOfDate, useInvoiceTerms, false, include0Balances)
                .OrderBy(d => d.Id).Select(d => (RptReceivablesReconciliationDetailInvoiceLines)d.DetailInvoiceLines).ToArray();
        }

        [Fact]
        public void GetAgeingDetail_ReturnsTheOpenDocumentsInTheirPeriodsUnderTheirCustomersSummary()
        {
            using (var file = CreateFile())
            {
                var details = new SalesReportsService(file.CompanyFile).GetAgeingDetail(July31, false, false, false).OrderBy(d => d.Id).ToArray();

                // Credit note 4 is settled to zero, so only three documents appear by default.
                Assert.Equal(new[] { 1, 2, 3 }, details.Select(d => d.Id));
                Assert.Equal(new[] { 100m, 150m, 220m }, details.Select(d => d.TotalAmountDue));
                // Invoice 1 is 11 days old and in period 1. Invoice 2 is 51 days old and holds 200
                // - 150 + 100 = 150 in period 2. Invoice 3 is 107 days old and holds 300 - 80 =
                // 220 in period 4.
                Assert.Equal(new[] { (100m, 0m, 0m, 0m), (0m, 150m, 0m, 0m), (0m, 0m, 0m, 220m) },
                    details.Select(d => (d.DetailInvoiceLines.Period1, d.DetailInvoiceLines.Period2, d.DetailInvoiceLines.Period3, d.DetailInvoiceLines.Period4)));
                var smith = (RptReceivableReconciliationSummary)details[0].Summary;
                // Both documents of customer 1 share one summary object rather than equal copies.
                Assert.Same(smith, details[1].Summary);
                Assert.Equal((1, "Smith, Jane"), (smith.Id, smith.CardSummary.CardName));
                // Receipt 6 is dated after the as-of date, so APP5 stays the last payment.
                Assert.Equal(("DOC1", new DateTime(2026, 7, 20), "APP5", 5), (smith.LastSaleIdentifier, smith.LastSaleDate, smith.LastPaymentIdentifier, smith.LastPaymentEventId));
            }
        }

        [Fact]
        public void GetReceivableReconciliationSummary_TotalsEachCustomerAndKeepsOnlyTheAskedCards()
        {
            using (var file = CreateFile())
            {
                var service = new SalesReportsService(file.CompanyFile);

                // An empty card list keeps every customer.
                var all = service.GetReceivableReconciliationSummary(July31, false, false, new int[0]).Cast<RptReceivableReconciliationSummary>().OrderBy(s => s.Id).ToArray();
                var filtered = service.GetReceivableReconciliationSummary(July31, false, false, new[] { 2 });

                // Customer 1 totals 100 + 150 = 250, split across periods 1 and 2.
                Assert.Equal(new[] { (1, 250m, 100m, 150m, 0m), (2, 220m, 0m, 0m, 220m) }, all.Select(s => (s.Id, s.TotalAmountDue, s.Period1, s.Period2, s.Period4)));
                Assert.Equal(new[] { 2 }, filtered.Select(s => s.Id));
            }
        }

        [Fact]
        public void GetAgeingDetail_AsOfDate_KeepsTheWholeDayAndAddsBackLaterPaymentsAndSettlementsOnce()
        {
            using (var file = CreateFile())
            {
                // An invoice at 15:00 on the as-of day with no AppliedAmount shows that the whole
                // day counts.
                file.Insert("BusinessEvent", new
                {
                    RecordId = 8, Type = (int)BusinessEventOfType.CustomerInvoice, CardId = 2, DateOccurred = "2026-07-07 15:00:00", Description = "DOC8", CachedAmount = 60m
                });

                var balances = new SalesReportsService(file.CompanyFile).GetAgeingDetail(new DateTime(2026, 7, 7), false, false, false)
                    .OrderBy(d => d.Id).Select(d => (d.Id, d.TotalAmountDue));

                // Invoice 1 is dated later and is left out. Invoice 2 gets back only the August
                // 100, since the June 50 came earlier. Invoice 3 gets the settlement's 80 back
                // once, making 300, and the credit note gets -80 back from the same two-line
                // event.
                Assert.Equal(new[] { (2, 150m), (3, 300m), (4, -80m), (8, 60m) }, balances);
            }
        }

        [Fact]
        public void GetAgeingDetail_UseInvoiceTerms_AgesByTheDueDateInsteadOfTheDate()
        {
            using (var file = CreateFile())
            {
                // Two Discount-terms invoices share one date and give 15 and 25 as
                // NumberOfDaysForBalanceDue. The expected due dates read these as days of the
                // month: the 15th of the next month, because that day has already passed, and the
                // 25th of the same month.
                foreach (var (id, day) in new[] { (8, 15), (9, 25) })
                {
                    file.Insert("BusinessEvent", new
                    {
                        RecordId = id, Type = (int)BusinessEventOfType.CustomerInvoice, CardId = 2, DateOccurred = "2026-07-20 00:00:00", Description = "DOC" + id,
                        CachedAmount = 10m, TermsPaymentType = (int)TermsPaymentType.Discount, NumberOfDaysForBalanceDue = day
                    });
                }

                var byDate = GetLines(file, July31, false, false);
                var byDueDate = GetLines(file, July31, true, false);

                // By document date only invoice 2, at 51 days, is in period 2; the two new
                // invoices are 11 days old.
                Assert.Equal(new[] { 0m, 150m, 0m, 0m, 0m }, byDate.Select(l => l.Period2));
                // By due date, invoices 1 and 8 are not yet due but still sit in period 1, while
                // invoice 2 is 21 days overdue and invoice 9 is 6 days overdue.
                Assert.Equal(new[] { 100m, 150m, 0m, 10m, 10m }, byDueDate.Select(l => l.Period1));
                // Invoice 3 fell due 30 days after its date, 77 days before the as-of date, so it
                // moves from period 4 to period 3.
                Assert.Equal(new[] { 0m, 0m, 220m, 0m, 0m }, byDueDate.Select(l => l.Period3));
                Assert.Equal(new DateTime(2026, 5, 15), byDueDate[2].DueDate);
                Assert.Equal(new DateTime?[] { new DateTime(2026, 8, 15), new DateTime(2026, 7, 25) }, byDueDate.Skip(3).Select(l => l.DueDate));
            }
        }

        [Fact]
        public void GetAgeingDetail_ZeroBalances_OnlyWithInclude0Balances()
        {
            using (var file = CreateFile())
            {
                // DOC4, the credit note with a zero balance, comes back only when the flag is set.
                Assert.Equal(3, GetLines(file, July31, false, false).Length);
                Assert.Equal(new[] { "DOC1", "DOC2", "DOC3", "DOC4" }, GetLines(file, July31, false, true).Select(l => l.InvoiceNumber));
            }
        }
    }
}
