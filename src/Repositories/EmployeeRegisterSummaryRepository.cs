namespace VALNEVIK.Huxley.Report.Services.Repositories {
    internal static class EmployeeRegisterSummaryRepository {

        #region Constants

        /// <summary>
        /// Line-type codes for employee payment event lines; the values 1 to 9 must stay in step
        /// with the stored line types.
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
        /// Flat holder for one employee's activity and adjustment for a payroll category in a given
        /// year and month.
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

    }
}
