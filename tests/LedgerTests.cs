/*
 * Checks the customer and supplier ledgers of SalesReportsService and PurchasesReportsService for
 * July 2026. CreateFile gives the cards and accounts. Each test then adds events through
 * InsertEvent or its InsertInvoice and InsertReceipt wrappers, which write an event, its journal
 * transaction and two balancing lines, plus the applied line for receipts and payments. The
 * expected opening, running and current balances are traced from those postings.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class LedgerTests
    {
        private const int Debtors = 1;
        private const int Creditors = 2;
        private const int Bank = 3;
        private static readonly DateTime July1 = new DateTime(2026, 7, 1);
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Customers 1 and 2, supplier 3, the local currency AUD and the debtors, creditors and bank
        /// accounts.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            return new TestCompanyFile()
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS001", Name = "Smith", Name2 = "Jane", IsIndividual = true })
                .Insert("Card", new { RecordId = 2, CardType = 1, CardIdentifier = "CUS002", CompanyName = "Acme Pty Ltd", IsIndividual = false })
                .Insert("Card", new { RecordId = 3, CardType = 2, CardIdentifier = "SUP001", CompanyName = "Paper Co", IsIndividual = false })
                .Insert("Account", new { RecordId = Debtors, AccountIdentifier = "1-2000", AccountName = "Trade Debtors", AcctType = 1 })
                .Insert("Account", new { RecordId = Creditors, AccountIdentifier = "2-2000", AccountName = "Trade Creditors", AcctType = 2 })
                .Insert("Account", new { RecordId = Bank, AccountIdentifier = "1-1000", AccountName = "Bank", AcctType = 1 });
        }

        /// <summary>
        /// An event of the card on the card account, its journal transaction with a debit and a
        /// credit line of the amount (on the card account for the side that cardAccountIsCredit
        /// names), and the line that a receipt or payment applies.
        /// </summary>
        private static void InsertEvent(TestCompanyFile file, int id, BusinessEventOfType type, int cardId, int cardAccount, string date, string number,
            decimal amount, decimal tax, bool cardAccountIsCredit, bool isHistorical = false, decimal? applied = null, BusinessEventLineTypes lineType = 0)
        {
            // The ?? operator binds more loosely than +, so this is |applied| when applied is
            // given and |amount + tax| otherwise; a credit note of -50 with -5 tax posts 55.
            var posted = Math.Abs(applied ?? amount + tax);
            // The event keeps its signed amount and tax as cached values, and its Description is
            // the document number, from which the memo is built.
            file.Insert("BusinessEvent", new
            {
                RecordId = id, Type = (int)type, CardId = cardId, AccountId = cardAccount, DateOccurred = date + " 00:00:00", Description = number,
                Memo = "memo " + number, CachedAmount = amount, CachedTaxAmount = tax, IsHistorical = isHistorical
            });
            file.Insert("JournalTransaction", new { RecordId = id, BusinessEventId = id, DateOccurred = date + " 00:00:00", JournalType = 1 });
            file.Insert("JournalLine", new { JournalTransactionId = id, AccountRecordId = cardAccount, IsCredit = cardAccountIsCredit, Amount = posted });
            // The other side goes to Bank, or back to the card account for a historical event, so
            // a historical event's two lines cancel out on the card account.
            file.Insert("JournalLine", new { JournalTransactionId = id, AccountRecordId = isHistorical ? cardAccount : Bank, IsCredit = !cardAccountIsCredit, Amount = posted });
            // Only receipts and payments pass applied, and only they get a line of the given type
            // carrying the applied amount.
            if (applied.HasValue)
            {
                file.Insert("BusinessEventLine", new { BusinessEventId = id, Type = (int)lineType, Amount = applied.Value });
            }
        }

        private static void InsertInvoice(TestCompanyFile file, int id, int cardId, string date, decimal amount, decimal tax)
        {
            // A negative amount makes a credit note, and that also turns its card account line
            // into a credit.
            var type = amount < 0 ? BusinessEventOfType.CustomerCreditNote : BusinessEventOfType.CustomerInvoice;
            InsertEvent(file, id, type, cardId, Debtors, date, "INV" + id, amount, tax, amount < 0);
        }

        private static void InsertReceipt(TestCompanyFile file, int id, int cardId, string date, decimal applied)
        {
            // A receipt credits debtors by the applied amount and also records it as the event's
            // amount, with no tax.
            InsertEvent(file, id, BusinessEventOfType.CustomerReceipt, cardId, Debtors, date, "CR" + id, applied, 0m, true, applied: applied,
                lineType: BusinessEventLineTypes.CustomerInvoiceCardAccount);
        }

        private static RptCustomerLedger[] GetCustomerLedger(TestCompanyFile file)
        {
            return new SalesReportsService(file.CompanyFile).GetCustomerLedger(July1, July31).Cast<RptCustomerLedger>().ToArray();
        }

        [Fact]
        public void GetCustomerLedger_ReturnsThePostingsOfTheRangeWithTheOpeningAndRunningBalances()
        {
            using (var file = CreateFile())
            {
                InsertInvoice(file, 10, 1, "2026-06-20", 100m, 10m);
                InsertReceipt(file, 11, 1, "2026-07-05", 110m);
                InsertInvoice(file, 12, 1, "2026-07-10", 200m, 20m);
                InsertInvoice(file, 13, 1, "2026-07-15", -50m, -5m);

                var rows = GetCustomerLedger(file);

                // INV10 of 20 June falls before July and gives no row; it appears only as the
                // opening balance of 110.
                Assert.Equal(new[] { "CR11", "INV12", "INV13" }, rows.Select(r => r.DocumentNumber));
                Assert.Equal(new[] { 0m, 220m, 0m }, rows.Select(r => r.DebitAmount));
                Assert.Equal(new[] { 110m, 0m, 55m }, rows.Select(r => r.CreditAmount));
                // Running balance: 110 - 110 = 0, then + 220 = 220, then - 55 = 165, ending at the
                // card's current balance.
                Assert.Equal(new[] { 0m, 220m, 165m }, rows.Select(r => r.Balance));
                Assert.All(rows, r => Assert.Equal((110m, 165m, "Smith, Jane", "AUD", "SJ"), (r.CardOpeningBalance, r.CardCurrentBalance, r.Card.CardName, r.Currency.Code, r.Source)));
                // DocumentAmount keeps the credit note's sign: -50 - 5 = -55.
                Assert.Equal(("memo INV12", -55m), (rows[1].Memo, rows[2].DocumentAmount));
            }
        }

        [Fact]
        public void GetSupplierLedger_ReturnsThePostingsOfTheRangeWithWhatIsOwedToTheSupplier()
        {
            using (var file = CreateFile())
            {
                InsertEvent(file, 17, BusinessEventOfType.SupplierInvoice, 3, Creditors, "2026-06-25", "BILL17", 400m, 40m, true);
                InsertEvent(file, 18, BusinessEventOfType.SupplierPayment, 3, Creditors, "2026-07-08", "CD18", 440m, 0m, false, applied: 440m,
                    lineType: BusinessEventLineTypes.SupplierInvoiceCardAccount);
                InsertEvent(file, 19, BusinessEventOfType.SupplierInvoice, 3, Creditors, "2026-07-12", "BILL19", 150m, 15m, true);
                InsertEvent(file, 20, BusinessEventOfType.SupplierDebitNote, 3, Creditors, "2026-07-14", "DN20", -20m, -2m, false);

                var rows = new PurchasesReportsService(file.CompanyFile).GetSupplierLedger(July1, July31).Cast<RptSupplierLedger>().ToArray();

                Assert.Equal(new[] { "CD18", "BILL19", "DN20" }, rows.Select(r => r.DocumentNumber));
                Assert.Equal(new[] { 440m, 0m, 22m }, rows.Select(r => r.DebitAmount));
                Assert.Equal(new[] { 0m, 165m, 0m }, rows.Select(r => r.CreditAmount));
                // For a supplier, credits raise what is owed. The balance starts at 440 from
                // BILL17, the payment of 440 brings it to 0, BILL19 adds 165, and the debit note's
                // 22 leaves 143.
                Assert.Equal(new[] { 0m, 165m, 143m }, rows.Select(r => r.Balance));
                Assert.All(rows, r => Assert.Equal((440m, "Paper Co"), (r.CardOpeningBalance, r.Card.CardName)));
            }
        }

        [Fact]
        public void GetCustomerLedger_OpeningBalance_TakesTheMovementFromTheFromDateOnOffTheCurrentBalance()
        {
            using (var file = CreateFile())
            {
                InsertInvoice(file, 10, 1, "2026-05-20", 300m, 0m);
                InsertReceipt(file, 11, 1, "2026-06-05", 100m);
                InsertInvoice(file, 12, 1, "2026-07-10", 50m, 0m);
                InsertInvoice(file, 13, 1, "2026-08-05", 1000m, 0m);
                InsertReceipt(file, 14, 1, "2026-08-10", 300m);

                // The current balance is 950 = 300 - 100 + 50 + 1000 - 300.
                var row = Assert.Single(GetCustomerLedger(file));

                // The movement from 1 July on is 50 + 1000 - 300 = 750, so the opening balance is
                // 950 - 750 = 200, and the July invoice takes the row's balance to 250.
                Assert.Equal((950m, 200m, 250m), (row.CardCurrentBalance, row.CardOpeningBalance, row.Balance));
            }
        }

        [Fact]
        public void GetCustomerLedger_HistoricalSale_KeepsOnlyTheSideOfItsAmountsSign()
        {
            using (var file = CreateFile())
            {
                // Both historical events post a debit and a credit on debtors, so their journal
                // lines cancel out.
                InsertEvent(file, 10, BusinessEventOfType.CustomerInvoice, 2, Debtors, "2026-07-02", "HIST10", 500m, 0m, false, isHistorical: true);
                InsertEvent(file, 11, BusinessEventOfType.CustomerCreditNote, 2, Debtors, "2026-07-03", "HIST11", -80m, 0m, true, isHistorical: true);

                var rows = GetCustomerLedger(file);

                // The ledger still shows each event on one side, chosen by the sign of its amount:
                // 500 as a debit, and the -80 credit note as an 80 credit.
                Assert.Equal(new[] { (500m, 0m), (0m, 80m) }, rows.Select(r => (r.DebitAmount, r.CreditAmount)));
                Assert.Equal(new[] { 500m, 420m }, rows.Select(r => r.Balance));
            }
        }

        [Fact]
        public void GetCustomerLedger_CardWithNoPostingsInTheRange_GetsNoRows()
        {
            using (var file = CreateFile())
            {
                InsertInvoice(file, 10, 1, "2026-06-20", 100m, 0m);
                InsertInvoice(file, 11, 2, "2026-07-20", 70m, 0m);

                // Card 1's only posting is in June, so only card 2 gets rows, and a September
                // range with no postings returns no rows at all.
                Assert.Equal(new[] { 2 }, GetCustomerLedger(file).Select(r => r.Card.Id));
                Assert.Empty(new SalesReportsService(file.CompanyFile).GetCustomerLedger(new DateTime(2026, 9, 1), new DateTime(2026, 9, 30)));
            }
        }
    }
}
