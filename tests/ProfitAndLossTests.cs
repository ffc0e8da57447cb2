/*
 * Checks the accrual profit and loss report on a one-month company file. Account registers supply
 * the month's balances, and one journal dated early in the month lets a later start date cut
 * amounts out. A period-13 balance on the wages account tests the three Period13Options.
 * GetProfitAndLoss always ends the range at the end of July and takes only the start day, and
 * Balances reads the report rows in the order they are returned.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class ProfitAndLossTests
    {
        /// <summary>
        /// Fiscal year 2027 from July 2026. Income header 1 over sales 2; cost of sales 3, wages 4,
        /// interest income 5, bank fees 6, retained earnings 7 and current earnings 8. July registers
        /// (own sign): sales 1000, cost of sales 400, wages 300 and 30 in period 13, interest 50, bank
        /// fees 20, current earnings 100. Journal of 5 July: sales credit 100, interest credit 10, cost of
        /// sales debit 150.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // A fiscal year that ends in month 6 makes July 2026 the first month of fiscal year
            // 2027.
            var file = new TestCompanyFile()
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Account", new { RecordId = 1, AccountIdentifier = "4-0000", AccountName = "Income", AcctType = 4, IsHeader = true });
            var names = new[] { "Sales", "Purchases", "Wages", "Interest", "Bank fees", "Retained", "Current" };
            var types = new[] { 4, 5, 6, 7, 8, 3, 3 };
            for (var i = 0; i < names.Length; i++)
            {
                // Ids run 2 to 8 in array order, each identifier joins the type and the id (for
                // example 4-2), and only sales sits under the income header.
                file.Insert("Account", new { RecordId = i + 2, AccountIdentifier = types[i] + "-" + (i + 2), AccountName = names[i], AcctType = types[i], ParentAccountId = i == 0 ? 1 : (int?)null });
            }
            // Default account index 0 points at retained earnings and index 1 at current earnings,
            // the account the profit split reports on.
            file.Insert("CompanyDefaultAccount", new { AccountIndex = 0, AccountRecordId = 7 })
                .Insert("CompanyDefaultAccount", new { AccountIndex = 1, AccountRecordId = 8 })
                .Insert("BusinessEvent", new { RecordId = 1, Type = 0, Description = "INV1" })
                .Insert("JournalTransaction", new { RecordId = 1, BusinessEventId = 1, DateOccurred = "2026-07-05 00:00:00", JournalType = 1 })
                .Insert("JournalLine", new { JournalTransactionId = 1, AccountRecordId = 2, IsCredit = true, Amount = 100m })
                .Insert("JournalLine", new { JournalTransactionId = 1, AccountRecordId = 5, IsCredit = true, Amount = 10m })
                .Insert("JournalLine", new { JournalTransactionId = 1, AccountRecordId = 3, IsCredit = false, Amount = 150m });
            // Each tuple is the account id, the July balance and the period-13 balance; wages is
            // the only account with a period-13 amount, 30.
            foreach (var register in new[] { (2, 1000m, 0m), (3, 400m, 0m), (4, 300m, 30m), (5, 50m, 0m), (6, 20m, 0m), (8, 100m, 0m) })
            {
                file.Insert("AccountRegister", new { AccountId = register.Item1, Year = 2026, Month = 7, Balance = register.Item2, Balance13Period = register.Item3 });
            }
            return file;
        }

        private static IRptProfitAndLossAccrualComposite GetProfitAndLoss(TestCompanyFile file, int fromDay, Period13Options option)
        {
            return new AccountsReportsService(file.CompanyFile).GetProfitAndLossAccrual(new DateTime(2026, 7, fromDay), new DateTime(2026, 7, 31), option);
        }

        private static decimal[] Balances(IRptProfitAndLossAccrualComposite composite)
        {
            return composite.Records.Select(r => r.Balance).ToArray();
        }

        [Fact]
        public void GetProfitAndLossAccrual_GivesTheAccountsUnderTheirHeadersWithTheProfitsAndTheSplit()
        {
            using (var file = CreateFile())
            {
                var composite = GetProfitAndLoss(file, 1, Period13Options.Standard);

                // The rows are header 1, sales, cost of sales, wages including its 30 of period
                // 13, interest and bank fees; no equity account appears among the six rows.
                Assert.Equal(new[] { 1000m, 1000m, 400m, 330m, 50m, 20m }, Balances(composite));
                Assert.Equal(new[] { 1, 2, 1 }, composite.Records.Take(3).Cast<RptProfitAndLossAccrual>().Select(r => r.Level));
                // Gross profit is 1000 - 400 = 600, operating profit is 600 - 330 = 270, and net
                // profit is 270 + 50 - 20 = 300.
                Assert.Equal(600m, composite.GrossProfit);
                Assert.Equal(270m, composite.OperatingProfit);
                Assert.Equal(300m, composite.NetProfit);
                // Current earnings shows its register 100 plus the 300 net profit.
                Assert.Equal(400m, composite.ProfitSplitAccounts.Single(a => a.IsCurrentEarnings).CurrentBalance);
            }
        }

        [Fact]
        public void GetProfitAndLossAccrual_PartMonthAndPeriod13_TakeOffTheAmountsLeftOut()
        {
            using (var file = CreateFile())
            {
                // The journal of 5 July falls in the cut-off days, on an income, a cost of sales and an other income account.
                Assert.Equal(new[] { 900m, 900m, 250m, 330m, 40m, 20m }, Balances(GetProfitAndLoss(file, 10, Period13Options.Standard)));
                // Leaving out the period-13 amount brings wages back to 300.
                Assert.Equal(300m, Balances(GetProfitAndLoss(file, 1, Period13Options.OnlyEndYearTransaction))[3]);
                // Keeping only period 13 leaves just the 30 on wages.
                Assert.Equal(new[] { 0m, 0m, 0m, 30m, 0m, 0m }, Balances(GetProfitAndLoss(file, 1, Period13Options.OnlyLastPeriod)));
            }
        }
    }
}
