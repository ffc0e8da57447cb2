/*
 * Builds a payroll register summary per employee for a month range. One query joins register rows
 * to the employee's card and payroll category, and the rows are pulled into memory. A second query
 * reads only employee ids over the same months and is given to the card helpers, which return
 * tags, custom list values and custom field values keyed by card id. The rows are then grouped by
 * employee in memory, and the payroll category types are folded into five totals through the
 * constants. Every read happens inside one adapter scope, and the result is a materialized list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories {
    internal static class EmployeeRegisterSummaryRepository {

        #region Constants

        /// <summary>
        /// Payroll category type codes matched against PayrollCategoryType. Total groups them:
        /// wages are types 1 and 6, deductions 3, 7 and 8, and expenses 5 and 9, while taxes and
        /// entitlements take one type each.
        /// </summary>
        private const int EmpPaymentEventSalaryWagesLine = 1;
        private const int EmpPaymentEventTaxLine = 2;
        private const int EmpPaymentEventDeductionLine = 3;
        private const int EmpPaymentEventEntitlementLine = 4;
        private const int EmpPaymentEventExpenseLine = 5;
        private const int EmpPaymentEventHourlyWagesLine = 6;
        private const int EmpPaymentEventSuperBeforeTaxLine = 7;
        private const int EmpPaymentEventSuperAfterTaxLine = 8;
        private const int EmpPaymentEventSuperExpenseLine = 9;

        #endregion

        #region Nested Classes

        /// <summary>
        /// One fetched register row joined to its card and payroll category. The projector fills
        /// fields by position, so RecordID holds the payroll category's record id and RegsId holds
        /// the register row's own id.
        /// </summary>
        private class RptRegisterTemp {

            public int EmployeeId;
            public bool IsIndividual;
            public string CompanyName;
            public string Name;
            public string Name2;
            public string CardIdentifier;
            public int RecordID;
            public int RegsId;
            public int PayrollCategoryType;
            public int Year;
            public int Month;
            public decimal Activity;
            public decimal Adjustment;
        }

        #endregion

        #region Repository

        /// <summary>
        /// One row per employee with register rows in the months from fromDate to toDate (days are
        /// ignored): activity and adjustment of each row are added to the total of its payroll
        /// category type. An employee with no rows in those months gets no row.
        /// </summary>
        public static IEnumerable<IRptRegisterSummary> GetRegisterSummary(IAdapterContext context, DateTime fromDate, DateTime toDate) {
            // The adapter is disposed when this block ends. The closing ToList builds the whole
            // result before that, so nothing reads through the adapter afterwards.
            using (var adapter = new HuxleyAdapter(context.DbConnection)) {
                var factory = new QueryFactory();
                // The inner joins leave out any register row whose employee card or payroll
                // category is missing. The projector's indexes follow the order of the Select
                // list, so a field added or moved there must be matched in the projector.
                var registerQuery = factory.Create()
                    .From(factory.EmployeePayrollRegister
                        .InnerJoin(factory.Card)
                        .On(EmployeePayrollRegisterFields.EmployeeId == CardFields.RecordId)
                        .InnerJoin(factory.PayrollCategory)
                        .On(EmployeePayrollRegisterFields.PayrollCategoryId == PayrollCategoryFields.RecordId))
                    .Where(CreateMonthRangePredicate(fromDate, toDate))
                    .Select(EmployeePayrollRegisterFields.EmployeeId,
                        CardFields.IsIndividual,
                        CardFields.CompanyName,
                        CardFields.Name,
                        CardFields.Name2,
                        CardFields.CardIdentifier,
                        PayrollCategoryFields.RecordId,
                        EmployeePayrollRegisterFields.RecordId,
                        PayrollCategoryFields.PayrollCategoryType,
                        EmployeePayrollRegisterFields.Year,
                        EmployeePayrollRegisterFields.Month,
                        EmployeePayrollRegisterFields.Activity,
                        EmployeePayrollRegisterFields.Adjustment)
                    .WithProjector(f => new RptRegisterTemp {
                        EmployeeId = f.Get<int>(0),
                        IsIndividual = f.Get<bool>(1),
                        CompanyName = f.Get<string>(2),
                        Name = f.Get<string>(3),
                        Name2 = f.Get<string>(4),
                        CardIdentifier = f.Get<string>(5),
                        RecordID = f.Get<int>(6),
                        RegsId = f.Get<int>(7),
                        PayrollCategoryType = f.Get<int>(8),
                        Year = f.Get<int>(9),
                        Month = f.Get<int>(10),
                        Activity = f.Get<decimal>(11),
                        Adjustment = f.Get<decimal>(12)
                    });
                // The rows are fetched once here, and the grouping and totals below run in memory
                // over this list.
                var registers = adapter.FetchQuery(registerQuery);

                // Only the month condition is applied here, with none of the joins above. The
                // query is passed unfetched to the three card helpers below.
                var employeeIdQuery = factory.Create()
                    .Where(CreateMonthRangePredicate(fromDate, toDate))
                    .Select(EmployeePayrollRegisterFields.EmployeeId)
                    .WithProjector(f => f.Get<int>(0));
                // Each helper result is keyed by card id, which equals the employee id because the
                // register joins to Card on it.
                var tags = CardHelper.GetCardTags(adapter, factory, employeeIdQuery);
                var customLists = CardHelper.GetCardCustomListValues(adapter, factory, employeeIdQuery);
                var customFields = CardHelper.GetCardCustomFields(adapter, factory, employeeIdQuery);

                return registers
                    .GroupBy(r => r.EmployeeId)
                    .Select(employee => {
                        // All rows of a group join to the same card, so the first row supplies the
                        // card details for the whole employee.
                        var card = employee.First();
                        // Employee is set first: the Employee... setters below write into it.
                        return (IRptRegisterSummary)new RptRegisterSummary {
                            // Slots 0 to 2 of the custom list and custom field dictionaries fill
                            // the three numbered columns, and an employee or slot with no value
                            // gives null, as a missing tag does. Each total adds activity plus
                            // adjustment: for example, a type-1 row of 100 and -10 and a type-6
                            // row of 50 and 0 give Wages of 140.
                            Id = employee.Key,
                            Employee = new RptCardSummary {
                                Id = employee.Key,
                                Ctype = (int)CardType.Employee,
                                CardIdentifier = card.CardIdentifier,
                                Name = card.Name,
                                Name2 = card.Name2,
                                CompanyName = card.CompanyName,
                                IsIndividual = card.IsIndividual
                            },
                            EmployeeIdentifier = tags.TryGetValue(employee.Key, out var tag) ? tag : null,
                            EmployeeCustomList1 = SlotValue(customLists, employee.Key, 0),
                            EmployeeCustomList2 = SlotValue(customLists, employee.Key, 1),
                            EmployeeCustomList3 = SlotValue(customLists, employee.Key, 2),
                            EmployeeCustomField1 = SlotValue(customFields, employee.Key, 0),
                            EmployeeCustomField2 = SlotValue(customFields, employee.Key, 1),
                            EmployeeCustomField3 = SlotValue(customFields, employee.Key, 2),
                            Wages = Total(employee, EmpPaymentEventSalaryWagesLine, EmpPaymentEventHourlyWagesLine),
                            Taxes = Total(employee, EmpPaymentEventTaxLine),
                            Deductions = Total(employee, EmpPaymentEventDeductionLine, EmpPaymentEventSuperBeforeTaxLine, EmpPaymentEventSuperAfterTaxLine),
                            Entitlements = Total(employee, EmpPaymentEventEntitlementLine),
                            Expenses = Total(employee, EmpPaymentEventExpenseLine, EmpPaymentEventSuperExpenseLine)
                        };
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Months from the month of fromDate to the month of toDate, across any number of years.
        /// </summary>
        private static IPredicate CreateMonthRangePredicate(DateTime fromDate, DateTime toDate) {
            // Example: from month 11 of year Y to month 2 of year Y+1 gives (Year > Y or Year = Y
            // and Month >= 11) and (Year < Y+1 or Year = Y+1 and Month <= 2). That keeps months 11
            // and 12 of Y and months 1 and 2 of Y+1. When the from month falls after the to month,
            // no row meets both halves and the result is empty.
            var fromMonth = new PredicateExpression(EmployeePayrollRegisterFields.Year > fromDate.Year);
            fromMonth.AddWithOr(EmployeePayrollRegisterFields.Year == fromDate.Year & EmployeePayrollRegisterFields.Month >= fromDate.Month);

            var toMonth = new PredicateExpression(EmployeePayrollRegisterFields.Year < toDate.Year);
            toMonth.AddWithOr(EmployeePayrollRegisterFields.Year == toDate.Year & EmployeePayrollRegisterFields.Month <= toDate.Month);

            return new PredicateExpression(fromMonth).AddWithAnd(toMonth);
        }

        /// <summary>
        /// Sums activity plus adjustment over the rows whose type is one of those given. With no
        /// matching rows the sum is zero, so an employee still gets 0 for a total with no rows.
        /// </summary>
        private static decimal Total(IEnumerable<RptRegisterTemp> registers, params int[] payrollCategoryTypes) {
            return registers.Where(r => payrollCategoryTypes.Contains(r.PayrollCategoryType)).Sum(r => r.Activity + r.Adjustment);
        }

        /// <summary>
        /// Checks the card's inner dictionary and then the slot index, returning null when either
        /// is absent instead of throwing.
        /// </summary>
        private static string SlotValue(IDictionary<int, Dictionary<int, string>> values, int cardId, int index) {
            return values.ContainsKey(cardId) && values[cardId].ContainsKey(index) ? values[cardId][index] : null;
        }

        #endregion

    }
}
