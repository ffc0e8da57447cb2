/*
 * Tests the categories general ledger detail report on a company file whose events are split
 * between two categories. The events span three fiscal years, so the report has to work out
 * beginning balances and the end of year adjustment for the closed year. GetLedger always ends the
 * range on 31 July 2026 and varies only the starting day and the card filter.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class CategoriesTests
    {
        /// <summary>
        /// Fiscal year 2027 from July 2026. Accounts 1 bank, 2 sales, 3 wages, 4 retained earnings
        /// (default 0), 5 trade creditors (default 3), 6 electronic clearing
        /// (default 2). Category 1 North: invoices of card 1 on 1
        /// May 2025 (50) and 10 May 2026 (500) and 5 July 2026 (300), banked; a wages cheque of 100 on
        /// 15 June 2026. Category 2 South: an invoice of card 2 on 6 July 2026 (200 in two sales lines of 100)
        /// into clearing.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            var file = new TestCompanyFile()
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Category", new { RecordId = 1, Number = "C1", Name = "North" })
                .Insert("Category", new { RecordId = 2, Number = "C2", Name = "South" })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS1", CompanyName = "Acme", IsIndividual = false })
                .Insert("Card", new { RecordId = 2, CardType = 1, CardIdentifier = "CUS2", CompanyName = "Zed", IsIndividual = false });
            // Each pair is (RecordId, AcctType); the accounts have no names.
            foreach (var account in new[] { (1, 1), (2, 4), (3, 6), (4, 3), (5, 2), (6, 1) })
            {
                file.Insert("Account", new { RecordId = account.Item1, AccountIdentifier = "A" + account.Item1, AcctType = account.Item2 });
            }
            // Default indexes 0, 2 and 3 map to retained earnings (4), electronic clearing (6) and
            // trade creditors (5).
            file.Insert("CompanyDefaultAccount", new { AccountIndex = 0, AccountRecordId = 4 })
                .Insert("CompanyDefaultAccount", new { AccountIndex = 2, AccountRecordId = 6 })
                .Insert("CompanyDefaultAccount", new { AccountIndex = 3, AccountRecordId = 5 });
            // Event 5 falls in fiscal year 2025. It closes before the year the adjustment covers,
            // which fits the retained earnings beginning balance of -50 expected below.
            InsertEvent(file, 5, 1, 1, "2025-05-01", (2, true, 50m), (1, false, 50m));
            InsertEvent(file, 1, 1, 1, "2026-05-10", (2, true, 500m), (1, false, 500m));
            // The wages cheque has no card, so a card filter can never keep it.
            InsertEvent(file, 2, 1, null, "2026-06-15", (3, false, 100m), (1, true, 100m));
            InsertEvent(file, 3, 1, 1, "2026-07-05", (2, true, 300m), (1, false, 300m));
            // Two sales credits of 100 balance one clearing debit of 200, giving event 4 three
            // lines.
            InsertEvent(file, 4, 2, 2, "2026-07-06", (2, true, 100m), (2, true, 100m), (6, false, 200m));
            return file;
        }

        /// <summary>
        /// Writes the event, with its category and card, and a journal transaction under the same
        /// id, then one journal line for each tuple.
        /// </summary>
        private static void InsertEvent(TestCompanyFile file, int id, int categoryId, int? cardId, string date, params (int Account, bool IsCredit, decimal Amount)[] lines)
        {
            file.Insert("BusinessEvent", new { RecordId = id, Type = 0, CardId = cardId, Description = "EV" + id, CategoryId = categoryId })
                .Insert("JournalTransaction", new { RecordId = id, BusinessEventId = id, DateOccurred = date + " 00:00:00", JournalType = 1 });
            foreach (var line in lines)
            {
                file.Insert("JournalLine", new { JournalTransactionId = id, AccountRecordId = line.Account, line.IsCredit, line.Amount });
            }
        }

        /// <summary>
        /// fromDay is a day in July 2026. Passing no cards gives an empty card filter, which the
        /// tests expect to keep every card's lines.
        /// </summary>
        private static RptCategoriesGeneralLedgerDetail[] GetLedger(TestCompanyFile file, int fromDay, params int[] cards)
        {
            return new CategoriesReportsService(file.CompanyFile)
                .GetCategoriesGeneralLedgerDetail(new DateTime(2026, 7, fromDay), new DateTime(2026, 7, 31), Period13Options.Standard, cards, null)
                .Cast<RptCategoriesGeneralLedgerDetail>().ToArray();
        }

        [Fact]
        public void GetCategoriesGeneralLedgerDetail_FromTheFiscalYearStart_GivesTheLinesAndTheEndOfYearAdjustment()
        {
            using (var file = CreateFile())
            {
                var rows = GetLedger(file, 1);

                // July's lines come first. The generated GJ000000 row comes last, and it appears
                // only because the range starts on the fiscal year's first day.
                Assert.Equal(new[] { "EV3", "EV3", "EV4", "EV4", "EV4", "GJ000000" }, rows.Select(r => r.Identifier));
                // Sales open at 0 as profit and loss. Bank opens at 50 + 500 - 100 = 450. Retained
                // earnings opens at -50.
                Assert.Equal(new[] { 0m, 450m, 0m, 0m, 0m, -50m }, rows.Select(r => r.BeginningBalance));
                // Last fiscal year's sales of 500 less wages of 100 close into North's retained earnings.
                var adjustment = rows.Last();
                Assert.Equal((1, 4, 400m), (adjustment.CategoryID.Value, adjustment.AccountId.Value, adjustment.Credit.Value));
                Assert.Equal("End Of Year Adjustment", adjustment.Memo);
            }
        }

        [Fact]
        public void GetCategoriesGeneralLedgerDetail_LaterFromDateAndCardFilter_StartProfitAndLossBalancesAtTheFiscalYearAndKeepTheCardsLines()
        {
            using (var file = CreateFile())
            {
                var rows = GetLedger(file, 2, 1);

                // Starting on 2 July gives no adjustment row, and card 1 keeps only event 3's two
                // lines.
                Assert.Equal(new[] { "EV3", "EV3" }, rows.Select(r => r.Identifier));
                // Sales still opens at 0, because its balance starts at 1 July and not at the from
                // date.
                Assert.Equal(new[] { 0m, 450m }, rows.Select(r => r.BeginningBalance));
                Assert.Equal(new[] { "EV4", "EV4", "EV4" }, GetLedger(file, 2, 2).Select(r => r.Identifier));
            }
        }
    }
}
