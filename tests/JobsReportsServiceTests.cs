/*
 * Checks JobsReportsService: the job list with its hierarchy, the job transaction report of
 * journal lines by job, and the job profit and loss. Every test starts from CreateFile, a company
 * file whose fiscal year 2027 ends in June, with one header job, two sub-jobs, and the journal
 * lines and JobAccountHistory rows described there. Some tests first add a job, a transaction or a
 * history row. The expected profit and loss numbers below are traced from both the monthly history
 * and the dated journal lines.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class JobsReportsServiceTests
    {
        /// <summary>
        /// A range starting 10 June falls after the 5 June income and before the 30 June period 13
        /// expense, so it splits June's lines.
        /// </summary>
        private static readonly DateTime June10 = new DateTime(2026, 6, 10);
        private static readonly DateTime July31 = new DateTime(2026, 7, 31);

        /// <summary>
        /// Fiscal year 2027 runs from July 2026 to June 2027. Header job 1 with sub-jobs 2 (linked to
        /// customer 1) and 3; accounts 1 income, 2 expense, 3 asset. Journal lines: job 2 income credits
        /// of 200 on 5 June, 1000 on 5 July (with a bank debit of 1000) and 500 on 10 August; job 3
        /// expense debits of 40 in period 13 on 30 June and 300 on 20 July. The monthly history
        /// holds the same amounts with the accounts' own sign.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            // Job 1 is a header with no lines of its own. The events' Description serves as the
            // document number, and event 1 belongs to the customer card Acme.
            var file = new TestCompanyFile()
                .Insert("AccountingProperty", new { CurrentFiscalYear = 2027, LastFiscalMonth = 6 })
                .Insert("Currency", new { RecordId = 1, Code = "AUD", IsLocal = true })
                .Insert("Card", new { RecordId = 1, CardType = 1, CardIdentifier = "CUS001", CompanyName = "Acme Pty Ltd", IsIndividual = false })
                .Insert("Job", new { RecordId = 1, Identifier = "J100", Name = "Building", IsHeader = true })
                .Insert("Job", new { RecordId = 2, Identifier = "J110", Name = "Frame", ParentJobId = 1, LinkedCustomerId = 1 })
                .Insert("Job", new { RecordId = 3, Identifier = "J120", Name = "Roof", ParentJobId = 1 })
                .Insert("Account", new { RecordId = 1, AccountIdentifier = "4-1000", AccountName = "Sales", AcctType = 4 })
                .Insert("Account", new { RecordId = 2, AccountIdentifier = "6-1000", AccountName = "Wages", AcctType = 6 })
                .Insert("Account", new { RecordId = 3, AccountIdentifier = "1-1000", AccountName = "Bank", AcctType = 1 })
                .Insert("BusinessEvent", new { RecordId = 1, Type = (int)BusinessEventOfType.CustomerInvoice, Description = "INV001", CardId = 1 })
                .Insert("BusinessEvent", new { RecordId = 2, Type = (int)BusinessEventOfType.SupplierInvoice, Description = "BILL01" });
            // Each tuple is (account, job, is credit, amount). Only the 5 July transaction has two
            // lines: the income credit and a bank debit for the same job.
            InsertTransaction(file, 1, 1, "2026-06-05", false, (1, 2, true, 200m));
            InsertTransaction(file, 2, 2, "2026-06-30", true, (2, 3, false, 40m));
            InsertTransaction(file, 3, 1, "2026-07-05", false, (1, 2, true, 1000m), (3, 2, false, 1000m));
            InsertTransaction(file, 4, 2, "2026-07-20", false, (2, 3, false, 300m));
            InsertTransaction(file, 5, 1, "2026-08-10", false, (1, 2, true, 500m));
            // History rows hold each month's amount per job and account, with income credits and
            // expense debits both positive. June's 40 sits only in Balance13Period because its
            // journal is period 13.
            InsertHistory(file, 2, 1, 6, 200m, 0m);
            InsertHistory(file, 3, 2, 6, 0m, 40m);
            InsertHistory(file, 2, 1, 7, 1000m, 0m);
            InsertHistory(file, 3, 2, 7, 300m, 0m);
            InsertHistory(file, 2, 1, 8, 500m, 0m);
            return file;
        }

        /// <summary>
        /// Each transaction gets JournalType 1 and one JournalLine per tuple, each line tagged with
        /// its job.
        /// </summary>
        private static void InsertTransaction(TestCompanyFile file, int id, int eventId, string date, bool is13Period, params (int Account, int Job, bool IsCredit, decimal Amount)[] lines)
        {
            file.Insert("JournalTransaction", new { RecordId = id, BusinessEventId = eventId, DateOccurred = date + " 00:00:00", JournalType = 1, Is13Period = is13Period });
            foreach (var line in lines)
            {
                file.Insert("JournalLine", new { JournalTransactionId = id, AccountRecordId = line.Account, JobId = line.Job, line.IsCredit, line.Amount });
            }
        }

        /// <summary>
        /// Every history row is dated in calendar year 2026, and month is the calendar month, so
        /// July 2026 is month 7 although it opens fiscal year 2027.
        /// </summary>
        private static void InsertHistory(TestCompanyFile file, int jobId, int accountId, int month, decimal balance, decimal balance13Period)
        {
            file.Insert("JobAccountHistory", new { JobId = jobId, AccountId = accountId, Year = 2026, Month = month, Balance = balance, Balance13Period = balance13Period });
        }

        [Fact]
        public void GetJobList_ReturnsEveryJobWithItsLevelParentAndLinkedCustomerUnderItsHeader()
        {
            using (var file = CreateFile())
            {
                // J121 under J120 adds a third level.
                file.Insert("Job", new { RecordId = 4, Identifier = "J121", Name = "Tiles", ParentJobId = 3 });

                var jobs = new JobsReportsService(file.CompanyFile).GetJobList().Cast<RptJob>().ToList();

                Assert.Equal(new[] { "J100", "J110", "J120", "J121" }, jobs.Select(j => j.Identifier));
                // Level counts from the header: J100 is 1, its sub-jobs are 2, and J121 is 3.
                Assert.Equal(new[] { 1, 2, 2, 3 }, jobs.Select(j => j.Level));
                Assert.Equal(new[] { null, "J100", "J100", "J120" }, jobs.Select(j => j.SubJobOf));
                // GrandParent joins the identifiers along the chain from the top job down to the
                // job itself.
                Assert.Equal("J100J120J121", jobs[3].GrandParent);
                Assert.Equal((1, "Acme Pty Ltd"), (jobs[1].LinkedCustomerCardId.Value, jobs[1].LinkedCustomerName));
            }
        }

        [Fact]
        public void GetJobTransaction_ReturnsTheProfitAndLossJobLinesOfTheRangeWithTheJobsBalanceBeforeIt()
        {
            using (var file = CreateFile())
            {
                // From 10 June to 31 July the report keeps the 30 June period 13 expense, the 5
                // July income and the 20 July expense. The 5 June and 10 August income and the
                // bank debit are left out.
                var rows = new JobsReportsService(file.CompanyFile).GetJobTransaction(June10, July31, Period13Options.Standard, false)
                    .Cast<RptJobTransaction>().ToList();

                Assert.Equal(new[] { "6-1000", "4-1000", "6-1000" }, rows.Select(r => r.AccountNumber));
                Assert.Equal(new[] { "J120", "J110", "J120" }, rows.Select(r => ((RptJob)r.Job).Identifier));
                Assert.Equal((1000m, "INV001", "Acme Pty Ltd"), (rows[1].Credit.ValueInLocalCurrency, rows[1].EventId, rows[1].CustomerName));
                Assert.Null(rows[1].Debit);
                // The beginning balance is the job's total before 10 June, with credits negative.
                // Job 2's 200 income credit gives -200, and job 3 had nothing.
                Assert.Equal(new[] { 0m, -200m, 0m }, rows.Select(r => r.BeginningBalance));
            }
        }

        [Fact]
        public void GetJobTransaction_Period13Option_LeavesOutOrKeepsOnlyPeriod13Journals()
        {
            using (var file = CreateFile())
            {
                var service = new JobsReportsService(file.CompanyFile);

                // Excluded drops the 30 June period 13 line, leaving 1000 and 300, while Only
                // keeps just that 40.
                var excluded = service.GetJobTransaction(June10, July31, Period13Options.Excluded, false).Cast<RptJobTransaction>();
                var only = service.GetJobTransaction(June10, July31, Period13Options.Only, false).Cast<RptJobTransaction>();

                Assert.Equal(new[] { 1000m, 300m }, excluded.Select(r => r.Amount.ValueInLocalCurrency));
                Assert.Equal(new[] { 40m }, only.Select(r => r.Amount.ValueInLocalCurrency));
            }
        }

        [Fact]
        public void GetJobTransaction_IncludeBalanceSheetAccounts_AddsTheirLinesAndBalances()
        {
            using (var file = CreateFile())
            {
                // Adds a 70 bank debit for job 2 on 1 June, before the range.
                InsertTransaction(file, 6, 1, "2026-06-01", false, (3, 2, false, 70m));

                var rows = new JobsReportsService(file.CompanyFile).GetJobTransaction(June10, July31, Period13Options.Standard, true)
                    .Cast<RptJobTransaction>().ToList();

                // With balance sheet accounts included, the 5 July bank debit appears right after
                // that day's income line.
                Assert.Equal(new[] { "6-1000", "4-1000", "1-1000", "6-1000" }, rows.Select(r => r.AccountNumber));
                // Job 2's balance before 10 June now counts the bank line as well: -200 + 70 =
                // -130.
                Assert.Equal(-130m, rows[2].BeginningBalance);
            }
        }

        [Fact]
        public void GetJobProfitAndLoss_Consolidated_TotalsEachAccountOverTheJobsWithThePartMonthsMoved()
        {
            using (var file = CreateFile())
            {
                // Consolidated rows total jobs 2 and 3 per account and carry no job. Fiscal year
                // 2027 begins in July 2026.
                var rows = new JobsReportsService(file.CompanyFile)
                    .GetJobProfitAndLoss(new DateTime(2026, 7, 10), new DateTime(2026, 8, 20), (int)FinancialYearModifiers.CurrentYear, new[] { 2, 3 }, true, Period13Options.Standard)
                    .Cast<RptJobProfitAndLoss>().OrderBy(r => r.Account.Id).ToList();

                Assert.All(rows, r => Assert.Null(r.Job));
                Assert.Equal(new[] { "4-1000", "6-1000" }, rows.Select(r => r.Account.Identifier));
                // Income: year to date is 1000 + 500 = 1500. The period from 10 July to 20 August
                // holds only the 500 of 10 August. The 1000 of 5 July falls before the period, so
                // it joins June's 200 in the beginning balance of 1200.
                Assert.Equal((1500m, 500m, 1200m), (rows[0].YearToDate, rows[0].SelectedPeriod, rows[0].BeginningBalance));
                // Expense: the 300 of 20 July is inside both the period and the year, and the
                // beginning 40 is June's period 13 amount.
                Assert.Equal((300m, 300m, 40m), (rows[1].YearToDate, rows[1].SelectedPeriod, rows[1].BeginningBalance));
            }
        }

        [Fact]
        public void GetJobProfitAndLoss_PerJob_GivesARowPerAccountAndJobOfTheFilterOnly()
        {
            using (var file = CreateFile())
            {
                // Adds a history amount for job 2 on the expense account, which the job filter
                // must leave out.
                file.Insert("JobAccountHistory", new { JobId = 2, AccountId = 2, Year = 2026, Month = 7, Balance = 25m, Balance13Period = 0m });

                var rows = new JobsReportsService(file.CompanyFile)
                    .GetJobProfitAndLoss(new DateTime(2026, 7, 1), new DateTime(2026, 7, 31), (int)FinancialYearModifiers.CurrentYear, new[] { 3 }, false, Period13Options.Excluded)
                    .Cast<RptJobProfitAndLoss>().ToList();

                var row = Assert.Single(rows);
                Assert.Equal(("J120", "6-1000"), (row.Job.Identifier, row.Account.Identifier));
                // Only job 3's 300 counts. The beginning balance is 0 because job 3's only earlier
                // amount is the period 13 40, which Excluded drops.
                Assert.Equal((300m, 300m, 0m), (row.YearToDate, row.SelectedPeriod, row.BeginningBalance));
            }
        }

        [Fact]
        public void GetJobProfitAndLoss_LastFinancialYear_StartsTheYearToDateAYearEarlier()
        {
            using (var file = CreateFile())
            {
                var row = new JobsReportsService(file.CompanyFile)
                    .GetJobProfitAndLoss(new DateTime(2026, 7, 10), new DateTime(2026, 8, 20), (int)FinancialYearModifiers.Last, new[] { 2 }, false, Period13Options.Standard)
                    .Cast<RptJobProfitAndLoss>().Single();

                // Starting a year earlier brings June 2026's 200 into the year to date: 200 + 1000
                // + 500 = 1700. The period and beginning figures match the current-year case.
                Assert.Equal((1700m, 500m, 1200m), (row.YearToDate, row.SelectedPeriod, row.BeginningBalance));
            }
        }

        [Fact]
        public void GetJobProfitAndLoss_OtherFinancialYear_StartsTheYearToDateAtTheToDatesFiscalYear()
        {
            using (var file = CreateFile())
            {
                // Adds 70 of income for job 2 in August 2024, inside the fiscal year that ends in
                // June 2025.
                file.Insert("JobAccountHistory", new { JobId = 2, AccountId = 1, Year = 2024, Month = 8, Balance = 70m, Balance13Period = 0m });

                var row = new JobsReportsService(file.CompanyFile)
                    .GetJobProfitAndLoss(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), (int)FinancialYearModifiers.OutOfRange, new[] { 2 }, false, Period13Options.Standard)
                    .Cast<RptJobProfitAndLoss>().Single();

                // March 2025 falls in fiscal year 2025 (July 2024 to June 2025), so the year to
                // date is August's 70. March itself has nothing, and the 70 is also everything
                // before 1 March.
                Assert.Equal((70m, 0m, 70m), (row.YearToDate, row.SelectedPeriod, row.BeginningBalance));
            }
        }
    }
}
