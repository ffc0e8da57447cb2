/*
 * Tests the accounts reports (general ledger detail, and accrual and cash account transactions)
 * against one small company file built in memory. CreateFile lays down a fiscal year, accounts,
 * opening register balances and six July journal events. Each test then runs a report through
 * AccountsReportsService and checks rows, balances and filter results. The expected figures are
 * worked from that data by hand, so changing the data means working them out again.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class AccountsReportsTests
    {
        /// <summary>
        /// Every report here runs from July1, the first day of fiscal year 2027. July31 closes the
        /// usual range.
        /// </summary>
        private static readonly DateTime July1 = new DateTime(2026, 7, 1);
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Fiscal year 2027 from July 2026. Accounts 1 bank, 2 sales, 3 wages, 4 retained earnings, 5
        /// current earnings. Registers (own sign): bank 1000 in May and 500 (and -50 in period 13) in
        /// June, sales 500 in June. Journals: the system year-end adjustment 2 on 1 July (current
        /// earnings debit 450, retained earnings credit 450); receipt 1 from card 1 by user 7 on 3
        /// July (bank debit 300, sales credit 300); invoice 3 to card 1 by user 7 on 10 July (sales
        /// credit 200, job 1); general payment 4 by user 8 on 12 July (wages debit 80, bank credit
        /// 80); journal 5 on 15 July (retained earnings debit 20, current earnings credit 20); general
        /// payment 6 on 20 July that posts only its bank credit of 50 and allocates 50 to wages.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            var file = new TestCompanyFile()
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS1", CompanyName = "Acme", IsIndividual = false })
                .Insert("Job", new { RecordId = 1, Identifier = "J1", Name = "Frame" });
            var accounts = new[] { "Bank", "Sales", "Wages", "Retained Earnings", "Current Year Earnings" };
            // Pairs with accounts by position, so both arrays must keep the same length and order;
            // account i gets RecordId i + 1.
            var types = new[] { 1, 4, 6, 3, 3 };
            for (var i = 0; i < accounts.Length; i++)
            {
                file.Insert("Account", new { RecordId = i + 1, AccountIdentifier = "A" + (i + 1), AccountName = accounts[i], AcctType = types[i] });
            }
            // Default account indexes 0 and 1 name retained earnings (4) and current year earnings
            // (5). These are the accounts the year-end adjustment posts to.
            file.Insert("CompanyDefaultAccount", new { AccountIndex = 0, AccountRecordId = 4 })
                .Insert("CompanyDefaultAccount", new { AccountIndex = 1, AccountRecordId = 5 })
                .Insert("AccountRegister", new { AccountId = 1, Year = 2026, Month = 5, Balance = 1000m })
                .Insert("AccountRegister", new { AccountId = 1, Year = 2026, Month = 6, Balance = 500m, Balance13Period = -50m })
                .Insert("AccountRegister", new { AccountId = 2, Year = 2026, Month = 6, Balance = 500m });
            // Each tuple is (account, is credit, amount, job). The year-end adjustment is the only
            // event inserted with IsSystem true.
            InsertEvent(file, 2, BusinessEventOfType.YearEndAdjustment, null, "2026-07-01", SourceJournalTypes.General, null, (5, false, 450m, null), (4, true, 450m, null));
            InsertEvent(file, 1, BusinessEventOfType.CustomerReceipt, 1, "2026-07-03", SourceJournalTypes.Receipts, 7, (1, false, 300m, null), (2, true, 300m, null));
            InsertEvent(file, 3, BusinessEventOfType.CustomerInvoice, 1, "2026-07-10", SourceJournalTypes.Sales, 7, (2, true, 200m, 1));
            InsertEvent(file, 4, BusinessEventOfType.SupplierGeneralPayment, null, "2026-07-12", SourceJournalTypes.Disbursements, 8, (3, false, 80m, null), (1, true, 80m, null));
            InsertEvent(file, 5, BusinessEventOfType.AccrualJournal, null, "2026-07-15", SourceJournalTypes.General, null, (4, false, 20m, null), (5, true, 20m, null));
            // Event 6 journals only its bank side. The next line adds its wages side as an
            // allocation that has no journal line.
            InsertEvent(file, 6, BusinessEventOfType.SupplierGeneralPayment, null, "2026-07-20", SourceJournalTypes.Disbursements, 8, (1, true, 50m, null));
            // This allocation is the one row the accrual report shows for event 6 on account 3,
            // although no journal line posts it.
            file.Insert("BusinessEventLine", new { BusinessEventId = 6, AccountId = 3, Amount = 50m });
            return file;
        }

        /// <summary>
        /// Writes a business event and a journal transaction that share the id, then one journal
        /// line for each tuple. The date string is given a midnight time to make DateOccurred.
        /// </summary>
        private static void InsertEvent(TestCompanyFile file, int id, BusinessEventOfType type, int? cardId, string date, SourceJournalTypes journal, int? userId,
            params (int Account, bool IsCredit, decimal Amount, int? Job)[] lines)
        {
            // IsSystem is derived from the type, so only a YearEndAdjustment event is marked as a
            // system event.
            file.Insert("BusinessEvent", new { RecordId = id, Type = (int)type, CardId = cardId, Description = "EV" + id, Memo = "Memo " + id, IsSystem = type == BusinessEventOfType.YearEndAdjustment })
                .Insert("JournalTransaction", new { RecordId = id, BusinessEventId = id, DateOccurred = date + " 00:00:00", JournalType = (int)journal, UserId = userId });
            foreach (var line in lines)
            {
                file.Insert("JournalLine", new { JournalTransactionId = id, AccountRecordId = line.Account, line.IsCredit, line.Amount, JobId = line.Job });
            }
        }

        /// <summary>
        /// The from date is always July1. An empty accountIds gives an empty AccountFilters, and
        /// the first test expects every account's lines back for it.
        /// </summary>
        private static RptGeneralLedgerDetail[] GetLedger(TestCompanyFile file, DateTime toDate, Period13Options option, params int[] accountIds)
        {
            return new AccountsReportsService(file.CompanyFile)
                .GetGeneralLedgerDetail(July1, toDate, option, new RfGeneralLedgerDetailFilterProperties { AccountFilters = accountIds })
                .Cast<RptGeneralLedgerDetail>().ToArray();
        }

        private static RptAccountTransactionsAccrual[] GetAccrual(TestCompanyFile file, Action<RfAccountTransactionsGroupFilter> setFilter)
        {
            var filter = new RfAccountTransactionsAccrualFilterProperties();
            // The callback fills the group filter in place before the report runs, so each test
            // sets only the filters it checks.
            setFilter(filter.GroupFilter);
            return new AccountsReportsService(file.CompanyFile).GetAccountTransactionsAccrual(July1, July31, Period13Options.Standard, filter)
                .Cast<RptAccountTransactionsAccrual>().ToArray();
        }

        [Fact]
        public void GetGeneralLedgerDetail_GivesEachLineWithItsAccountsBalances_FoldingTheYearEndIntoRetainedEarnings()
        {
            using (var file = CreateFile())
            {
                var lines = GetLedger(file, July31, Period13Options.Standard);

                var bank = lines.Where(l => l.AccountId == 1).ToArray();
                // Bank lines come in date order: receipt 1's debit of 300, then payment 4's credit
                // of 80 and payment 6's credit of 50.
                Assert.Equal(new[] { 300m, 0m, 0m }, bank.Select(l => l.Debit));
                Assert.Equal(new[] { 0m, 80m, 50m }, bank.Select(l => l.Credit));
                // The opening balance of 1450 is May's 1000 plus June's 500 plus June's period-13
                // entry of -50.
                Assert.Equal(1450m, bank[0].Account.Amount01);
                // The closing balance is 1450 + 300 - 80 - 50 = 1620.
                Assert.Equal(1620m, bank[0].Account.Amount02);
                // Sales opens the fiscal year at zero; the year-end credit to retained earnings is not a line.
                Assert.Equal(0m, lines.First(l => l.AccountId == 2).Account.Amount01);
                var retained = lines.Single(l => l.AccountId == 4);
                // Retained earnings keeps only journal 5's line, because its year-end credit is
                // folded into the opening balance.
                Assert.Equal(5, retained.BusinessEventId);
                // Credits count as negative here: opening -450 from the year-end credit, then -450
                // + 20 = -430 after journal 5's debit.
                Assert.Equal(-450m, retained.Account.Amount01);
                Assert.Equal(-430m, retained.Account.Amount02);
                // Current earnings still shows both of its lines, the year-end debit of 450 and
                // journal 5's credit of 20. Only the retained earnings side is folded.
                Assert.Equal(2, lines.Count(l => l.AccountId == 5));
                // Row ids must run from 0 with no gaps or repeats, whatever order the rows come
                // in.
                Assert.Equal(Enumerable.Range(0, lines.Length), lines.Select(l => l.Id).OrderBy(i => i));
            }
        }

        [Fact]
        public void GetGeneralLedgerDetail_Period13AccountFilterAndFiscalYearEnd_ChangeTheBalancesAndLines()
        {
            using (var file = CreateFile())
            {
                // With OnlyEndYearTransaction the expected 1500 is just 1000 + 500, leaving out
                // the period-13 entry of -50.
                Assert.Equal(1500m, GetLedger(file, July31, Period13Options.OnlyEndYearTransaction, 1)[0].Account.Amount01);
                // OnlyLastPeriod is expected to give no lines for this data at all.
                Assert.Empty(GetLedger(file, July31, Period13Options.OnlyLastPeriod));
                // An account filter of 1 is expected to keep the bank's lines only.
                Assert.All(GetLedger(file, July31, Period13Options.Standard, 1), l => Assert.Equal(1, l.AccountId));

                // Across the fiscal year end the year-end line is neither folded nor shown.
                var retained = GetLedger(file, new DateTime(2027, 7, 31), Period13Options.Standard).Single(l => l.AccountId == 4);
                Assert.Equal(0m, retained.Account.Amount01);
            }
        }

        [Fact]
        public void GetAccountTransactionsAccrual_GivesTheJournalLinesAndThePaidAllocations()
        {
            using (var file = CreateFile())
            {
                var rows = GetAccrual(file, g => { });

                // The 10 journal lines of the six events (2 + 2 + 1 + 2 + 2 + 1), plus event 6's
                // allocation to wages, make 11 rows.
                Assert.Equal(11, rows.Length);
                var allocation = rows.Single(r => r.BusinessEventId == 6 && r.AccountId == 3);
                // The unjournalled allocation shows as a debit, with Credit left null rather than
                // zero.
                Assert.Equal(50m, allocation.Debit);
                Assert.Null(allocation.Credit);
                Assert.Equal("AUD", rows[0].Currency.Code);
                Assert.Equal("Frame", ((RptJob)rows.Single(r => r.BusinessEventId == 3).Job).Name);
            }
        }

        [Fact]
        public void GetAccountTransactionsAccrual_UserJobCardAndAmountFilters_KeepTheirRows()
        {
            using (var file = CreateFile())
            {
                // User 8 posted events 4 and 6. Event 4 gives its two journal lines, and event 6
                // gives its bank credit plus its allocation.
                Assert.Equal(new[] { 4, 4, 6, 6 }, GetAccrual(file, g => g.UserIdFilter = new[] { 8 }).Select(r => r.BusinessEventId));
                // Only invoice 3's sales line carries job 1.
                Assert.Equal(new[] { 3 }, GetAccrual(file, g => g.JobsFilter = new[] { 1 }).Select(r => r.BusinessEventId));
                // Card 1 is on receipt 1 (two lines) and invoice 3 (one line).
                Assert.Equal(new[] { 1, 1, 3 }, GetAccrual(file, g => g.CardsFilter = new[] { 1 }).Select(r => r.BusinessEventId));
                // The amount range 50 to 100 keeps payment 4's two lines of 80 and event 6's two
                // amounts of 50. It drops 450, 300, 200 and 20.
                Assert.Equal(new[] { 80m, 80m, 50m, 50m }, GetAccrual(file, g => { g.AmountFromFilter = 50m; g.AmountToFilter = 100m; }).Select(r => (r.Debit ?? r.Credit).Value));
            }
        }

        [Fact]
        public void GetAccountTransactionsCash_KeepsOnlyTheMoneyReceivedAndPaid()
        {
            using (var file = CreateFile())
            {
                var rows = new AccountsReportsService(file.CompanyFile).GetAccountTransactionsCash(July1, July31, Period13Options.Standard)
                    .Cast<RptAccountTransactionsCash>().ToArray();

                // Only receipt 1 and payment 4 keep both lines. Event 6 keeps its bank credit but
                // not its allocation. The year-end adjustment, invoice 3 and journal 5 drop out.
                Assert.Equal(new[] { 1, 1, 4, 4, 6 }, rows.Select(r => r.BusinessEventId));
                Assert.Equal(new[] { 300m, 300m, 80m, 80m, 50m }, rows.Select(r => (r.Debit ?? r.Credit).Value));
            }
        }
    }
}
