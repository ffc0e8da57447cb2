/*
 * Seeds a company file with two employee cards and one payroll category of each type. The tests
 * then check that the register summary totals each employee's monthly register rows by category
 * group over a date range and attaches the employee's card details. Each test adds its own
 * EmployeePayrollRegister rows through InsertRegister before it calls GetRegisterSummary.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.Report.Services.Services;
using Xunit;

namespace VALNEVIK.Huxley.Report.Services.Tests
{
    public class PayrollReportsServiceTests
    {
        /// <summary>
        /// Employee cards 1 (individual) and 2 (company), and one payroll category of each type 1 to 9,
        /// whose record id is its type.
        /// </summary>
        private static TestCompanyFile CreateFile()
        {
            var file = new TestCompanyFile()
                .Insert("Card", new { RecordId = 1, CardType = 3, CardIdentifier = "EMP001", Name = "Brown", Name2 = "Tom", IsIndividual = true })
                .Insert("Card", new { RecordId = 2, CardType = 3, CardIdentifier = "EMP002", CompanyName = "Labour Co", IsIndividual = false });
            // The record id equals the category type, which lets InsertRegister pass a type as the
            // PayrollCategoryId.
            for (var type = 1; type <= 9; type++)
            {
                file.Insert("PayrollCategory", new { RecordId = type, PayrollCategoryType = type });
            }
            return file;
        }

        /// <summary>
        /// A register row is one employee's amount for one category in one month; the expected
        /// totals add Activity and Adjustment.
        /// </summary>
        private static void InsertRegister(TestCompanyFile file, int employeeId, int categoryType, int year, int month, decimal activity, decimal adjustment)
        {
            file.Insert("EmployeePayrollRegister", new
            {
                EmployeeId = employeeId, PayrollCategoryId = categoryType, Year = year, Month = month, Activity = activity, Adjustment = adjustment
            });
        }

        [Fact]
        public void GetRegisterSummary_ReturnsTheTotalsAndCardOfEachEmployeePaidInTheRange()
        {
            using (var file = CreateFile())
            {
                InsertRegister(file, 1, 1, 2026, 7, 3000m, 0m);
                InsertRegister(file, 1, 2, 2026, 7, 600m, 0m);
                InsertRegister(file, 1, 3, 2026, 8, 100m, 0m);
                // Type 6 counts as wages, and its -200 adjustment brings employee 2's wages to
                // 1000.
                InsertRegister(file, 2, 6, 2026, 8, 1200m, -200m);
                InsertRegister(file, 2, 2, 2026, 8, 300m, 0m);
                // The tag becomes the individual's Identifier, and custom field index 1 comes back
                // as CustomField2.
                file.Insert("CardTag", new { CardId = 1, Tag = "W" })
                    .Insert("CardCustomField", new { CardId = 2, FieldIndex = 1, Value = "Contract" });

                var result = new PayrollReportsService(file.CompanyFile)
                    .GetRegisterSummary(new DateTime(2026, 7, 1), new DateTime(2026, 9, 30)).OrderBy(r => r.Id).ToList();

                Assert.Equal(new[] { 1, 2 }, result.Select(r => r.Id));
                // Net pay is wages less deductions and taxes in both rows: 3000 - 100 - 600 = 2300
                // and 1000 - 300 = 700. The August type 3 row counts because the range runs to
                // September.
                Assert.Equal((3000m, 100m, 600m, 2300m), (result[0].Wages, result[0].Deductions, result[0].Taxes, result[0].NetPay));
                Assert.Equal((1000m, 300m, 700m), (result[1].Wages, result[1].Taxes, result[1].NetPay));
                var individual = result[0].Employee;
                var company = result[1].Employee;
                // An individual's card name is the surname, a comma and the second name.
                Assert.Equal(("EMP001", "Brown, Tom", "W"), (individual.CardIdentifier, individual.CardName, individual.Identifier));
                Assert.Equal(("Labour Co", "Contract"), (company.CardName, company.CustomField2));
            }
        }

        [Fact]
        public void GetRegisterSummary_EachCategoryType_AddsActivityAndAdjustmentToItsTotal()
        {
            using (var file = CreateFile())
            {
                for (var type = 1; type <= 9; type++)
                {
                    // Each row carries 10 times its type plus the type as an adjustment, so type t
                    // adds 11t to its group. The expected sums give the grouping: wages are types
                    // 1 and 6, taxes 2, deductions 3, 7 and 8, entitlements 4, and expenses 5 and
                    // 9.
                    InsertRegister(file, 1, type, 2026, 7, 10m * type, type);
                }

                var row = Assert.Single(new PayrollReportsService(file.CompanyFile).GetRegisterSummary(new DateTime(2026, 7, 1), new DateTime(2026, 7, 31)));

                Assert.Equal(11m + 66m, row.Wages);
                Assert.Equal(22m, row.Taxes);
                Assert.Equal(33m + 77m + 88m, row.Deductions);
                Assert.Equal(44m, row.Entitlements);
                Assert.Equal(55m + 99m, row.Expenses);
            }
        }

        [Fact]
        public void GetRegisterSummary_LeavesOutTheMonthsOutsideTheRangeAcrossYears()
        {
            using (var file = CreateFile())
            {
                InsertRegister(file, 1, 1, 2025, 10, 1m, 0m);
                InsertRegister(file, 1, 1, 2025, 11, 10m, 0m);
                InsertRegister(file, 1, 1, 2026, 1, 100m, 0m);
                InsertRegister(file, 1, 1, 2026, 2, 1000m, 0m);
                InsertRegister(file, 1, 1, 2026, 3, 10000m, 0m);
                InsertRegister(file, 1, 1, 2026, 11, 100000m, 0m);

                // The range starts mid-month and ends on the first of a month, yet whole months
                // count. November 2025, January and February give 10 + 100 + 1000 = 1110. October,
                // March and November 2026 stay out, so the year is compared as well as the month.
                var row = Assert.Single(new PayrollReportsService(file.CompanyFile).GetRegisterSummary(new DateTime(2025, 11, 15), new DateTime(2026, 2, 1)));

                Assert.Equal(1110m, row.Wages);
            }
        }

        [Fact]
        public void GetRegisterSummary_EmployeeWithNoRegisterRowsInTheRange_GetsNoRow()
        {
            using (var file = CreateFile())
            {
                InsertRegister(file, 1, 1, 2026, 7, 3000m, 0m);
                // Employee 2's only row falls in June, before the range.
                InsertRegister(file, 2, 1, 2026, 6, 3000m, 0m);

                var result = new PayrollReportsService(file.CompanyFile).GetRegisterSummary(new DateTime(2026, 7, 1), new DateTime(2026, 7, 31));

                Assert.Equal(new[] { 1 }, result.Select(r => r.Id));
            }
        }
    }
}
