/*
 * Builds an in-memory company file with two suppliers and checks the payables reconciliation
 * detail and summary reports against hand-worked balances and ageing periods. CreateFile seeds
 * currencies, supplier cards, bills, a debit note and two payments through InsertBill and
 * InsertPayment, and each test disposes of its own copy. GetLines runs the detail report and sorts
 * it by document id, so index n is document n+1 while documents 1 to 5 are the open ones. The
 * tests vary the as-of date, the terms flag and the zero-balance flag to show how each one changes
 * the rows.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Purchases;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class PayablesReconciliationTests
    {
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Supplier 3 (local, 2% 10 net 30 days): bill 1 (20 July, 100), bill 2 (10 June, 200) paid 50
        /// on 30 June and 100 on 5 August, debit note 5 (15 July, -30). Supplier 4 billing in USD: bill
        /// 3 (1 July, 150 or USD 100) and bill 4 (10 May, 75 or USD 50).
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // Supplier 3's 2% discount, 10-day and 30-day settings are what the summary shows as
            // its terms text in the first test; supplier 4 has no terms fields.
            var file = new TestCompanyFile()
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Currency", new { RecordId = 2, Code = "USD", IsLocal = false })
                .Insert("Card", new
                {
                    RecordId = 3, CardType = 2, CardIdentifier = "SUP001", CompanyName = "Paper Co", IsIndividual = false, TaxIdNumber = "51 824 753 556",
                    TermsPaymentType = (int)TermsPaymentType.NumberOfDays, DiscountForEarlyPayment = 2.0, NumberOfDaysForDiscount = 10, NumberOfDaysForBalanceDue = 30
                })
                .Insert("Card", new { RecordId = 4, CardType = 2, CardIdentifier = "SUP002", CompanyName = "US Parts Inc", IsIndividual = false })
                .Insert("CardAddress", new { CardId = 3, Location = 1, Street = "2 Mill Rd", City = "Papertown" });
            // AppliedAmount holds the total ever paid against a bill: bill 2's 150 is the 50 and
            // 100 payments below, so its balance depends on which of them fall before the as-of
            // date.
            InsertBill(file, 1, BusinessEventOfType.SupplierInvoice, 3, "2026-07-20", 100m, 0m);
            InsertBill(file, 2, BusinessEventOfType.SupplierInvoice, 3, "2026-06-10", 200m, 150m);
            // Passing a foreign amount makes InsertBill tag the bill with currency record 2, so
            // bills 3 and 4 bill in USD.
            InsertBill(file, 3, BusinessEventOfType.SupplierInvoice, 4, "2026-07-01", 150m, 0m, 100m);
            InsertBill(file, 4, BusinessEventOfType.SupplierInvoice, 4, "2026-05-10", 75m, 0m, 50m);
            // A debit note has a negative amount and lowers the supplier's balance: 100 + 150 - 30
            // gives the 220 asserted later.
            InsertBill(file, 5, BusinessEventOfType.SupplierDebitNote, 3, "2026-07-15", -30m, 0m);
            InsertPayment(file, 6, 3, "2026-06-30", 2, 50m);
            InsertPayment(file, 7, 3, "2026-08-05", 2, 100m);
            return file;
        }

        /// <summary>
        /// Each bill carries its own 30-day balance-due terms, apart from the card's terms, and the
        /// bill-terms test ages by these; a midnight time is added to the date string.
        /// </summary>
        private static void InsertBill(TestCompanyFile file, int id, BusinessEventOfType type, int cardId, string date, decimal amount, decimal applied, decimal? amountForeign = null)
        {
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)type, CardId = cardId, DateOccurred = date + " 00:00:00", Description = "BILL" + id, CachedAmount = amount,
                AppliedAmount = applied, CachedAmountForeign = amountForeign, ForeignCurrencyId = amountForeign.HasValue ? 2 : (int?)null,
                TermsPaymentType = (int)TermsPaymentType.NumberOfDays, NumberOfDaysForBalanceDue = 30
            });
        }

        /// <summary>
        /// A payment is a MakePayment event plus one card-account line whose AppliedEventId names
        /// the bill it pays.
        /// </summary>
        private static void InsertPayment(TestCompanyFile file, int id, int cardId, string date, int billId, decimal amount)
        {
            file.Insert("BusinessEvent", new { RecordId = id, Type = (int)BusinessEventOfType.MakePayment, CardId = cardId, DateOccurred = date + " 00:00:00", Description = "PAY" + id })
                .Insert("BusinessEventLine", new { BusinessEventId = id, Type = (int)BusinessEventLineTypes.SupplierInvoiceCardAccount, Amount = amount, AppliedEventId = billId });
        }

        /// <summary>
        /// Sorting by Id keeps the positions fixed whatever order the service returns.
        /// </summary>
        private static RptReconciliationDetailBillLines[] GetLines(TestCompanyFile file, DateTime asOfDate, bool useBillTerms, bool include0Balances)
        {
            return new PurchasesReportsService(file.CompanyFile).GetReconciliationDetail(asOfDate, useBillTerms, false, include0Balances)
                .OrderBy(d => d.Id).Select(d => (RptReconciliationDetailBillLines)d.ReconciliationDetailBillLines).ToArray();
        }

        [Fact]
        public void GetReconciliationDetail_ReturnsTheOpenBillsInTheirPeriodsUnderTheirSuppliersSummary()
        {
            using (var file = CreateFile())
            {
                var details = new PurchasesReportsService(file.CompanyFile).GetReconciliationDetail(July31, false, false, false).OrderBy(d => d.Id).ToArray();

                // Payments 6 and 7 are events but not bills, so only documents 1 to 5 appear.
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, details.Select(d => d.Id));
                // Ageing by document date: bill 1 at 11 days and bill 3 at exactly 30 days are in
                // period 1, bill 2 at 51 days is in period 2, bill 4 at 82 days is in period 3,
                // and the debit note at 16 days is in period 1.
                Assert.Equal(new[] { (100m, 0m, 0m), (0m, 150m, 0m), (150m, 0m, 0m), (0m, 0m, 75m), (-30m, 0m, 0m) },
                    details.Select(d => (d.ReconciliationDetailBillLines.Period1.Value, d.ReconciliationDetailBillLines.Period2.Value, d.ReconciliationDetailBillLines.Period3.Value)));
                var paper = (RptPayablesReconciliationSummary)details[0].Summary;
                Assert.Equal(("Paper Co", "2% 10 Net 30", 220m, "2 Mill Rd", "AUD"),
                    (paper.CardSummary.CardName, paper.SupplierTerms, paper.AccountBalance.Value, paper.Address1.Street, paper.Currency.Code));
                // PAY7 falls after the as-of date, so PAY6 stays the last payment.
                Assert.Equal(("BILL1", "PAY6", new DateTime(2026, 6, 30)), (paper.LastPurchaseIdentifier, paper.LastPaymentIdentifier, paper.LastPaymentDate));
                Assert.Equal("USD", details[2].Summary.ForeignCurrency.ForeignCurrencyCode);
            }
        }

        [Fact]
        public void GetReconciliationSummary_GivesOneRowPerSupplierAndCurrencyWithItsTotals()
        {
            using (var file = CreateFile())
            {
                var rows = new PurchasesReportsService(file.CompanyFile).GetReconciliationSummary(July31, false, false, false)
                    .Cast<RptPayablesAgeingSummary>().OrderBy(r => r.Id).ToArray();

                Assert.Equal(new[] { 3, 4 }, rows.Select(r => r.Id));
                // Supplier 3's period 1 nets bill 1 against the debit note: 100 - 30 = 70.
                Assert.Equal((220m, 70m, 150m, "BILL1"), (rows[0].TotalAmountDue, rows[0].Period1, rows[0].Period2, rows[0].LastPurchaseIdentifier));
                // Supplier 4's local total is 150 + 75 = 225 and its foreign total is 100 + 50 =
                // 150.
                Assert.Equal((225m, 150m, 150m, 75m), (rows[1].TotalAmountDue, rows[1].TotalAmountDueForeign.Value, rows[1].Period1, rows[1].Period3));
                Assert.Equal(("USD", "0 - 30"), (rows[1].ForeignCurrency.ForeignCurrencyCode, rows[1].Period1Title));
            }
        }

        [Fact]
        public void GetReconciliationDetail_PaymentAfterTheAsOfDate_IsAddedBack()
        {
            using (var file = CreateFile())
            {
                // As of July the 100 paid in August has not happened yet, so it is added back: 200
                // - 150 + 100 = 150. A month later only 200 - 150 = 50 remains.
                Assert.Equal(150m, GetLines(file, July31, false, false)[1].BalanceDue);
                Assert.Equal(50m, GetLines(file, new DateTime(2026, 8, 31), false, false)[1].BalanceDue);
            }
        }

        [Fact]
        public void GetReconciliationDetail_UseBillTerms_AgesByTheDueDateInsteadOfTheDate()
        {
            using (var file = CreateFile())
            {
                // Due dates are each bill's date plus its own 30 days. Bill 2 is 21 days overdue
                // and stays in period 1, while bill 4 is 52 days overdue and moves to period 2.
                // Bill 1 and the debit note are not yet due, and bill 3 is due exactly on the
                // as-of date; all three are in period 1.
                var byDueDate = GetLines(file, July31, true, false);

                Assert.Equal(new[] { 100m, 150m, 150m, 0m, -30m }, byDueDate.Select(l => l.Period1.Value));
                Assert.Equal(new[] { 0m, 0m, 0m, 75m, 0m }, byDueDate.Select(l => l.Period2.Value));
            }
        }

        [Fact]
        public void GetReconciliationDetail_ZeroBalances_OnlyWithInclude0Balances()
        {
            using (var file = CreateFile())
            {
                // A bill with 40 applied against its 40 has a zero balance, so it shows only when
                // the last flag is true.
                InsertBill(file, 8, BusinessEventOfType.SupplierInvoice, 3, "2026-07-02", 40m, 40m);

                Assert.DoesNotContain("BILL8", GetLines(file, July31, false, false).Select(l => l.BillNumber));
                Assert.Contains("BILL8", GetLines(file, July31, false, true).Select(l => l.BillNumber));
            }
        }
    }
}
