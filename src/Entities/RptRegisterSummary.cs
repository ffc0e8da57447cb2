/*
 * Per-employee pay register summary. It stores pay figures, derives net pay from them, and
 * forwards the employee identifier and custom values into the attached card summary.
 */
using System;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    internal class RptRegisterSummary : IRptRegisterSummary
    {
        public int Id { get; set; }
        public decimal Wages { get; set; }
        public decimal Deductions { get; set; }
        public decimal Taxes { get; set; }
        public decimal Expenses { get; set; }
        public decimal Entitlements { get; set; }
        /// <summary>
        /// Only wages, deductions and taxes are used: 1000 in wages, 150 in deductions and 200 in
        /// taxes give a net pay of 650. Expenses and Entitlements are left out.
        /// </summary>
        public decimal NetPay => Wages - Deductions - Taxes;

        // Redirect the properties to the RptCardSummary
        public string EmployeeIdentifier { set => ((RptCardSummary)Employee).Identifier = value; }
        /// <summary>
        /// These write-only setters cast Employee to RptCardSummary, so Employee must already hold
        /// an RptCardSummary. A null Employee throws NullReferenceException, and any other
        /// implementation throws InvalidCastException.
        /// </summary>
        public string EmployeeCustomList1 { set => ((RptCardSummary)Employee).CustomList1 = value; }
        public string EmployeeCustomList2 { set => ((RptCardSummary)Employee).CustomList2 = value; }
        public string EmployeeCustomList3 { set => ((RptCardSummary)Employee).CustomList3 = value; }
        public string EmployeeCustomField1 { set => ((RptCardSummary)Employee).CustomField1 = value; }
        public string EmployeeCustomField2 { set => ((RptCardSummary)Employee).CustomField2 = value; }
        public string EmployeeCustomField3 { set => ((RptCardSummary)Employee).CustomField3 = value; }

		public IRptCardSummary Employee { get; set; }
    }
}
