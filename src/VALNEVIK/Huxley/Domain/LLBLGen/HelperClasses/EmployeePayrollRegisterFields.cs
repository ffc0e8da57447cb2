/*
 * Supplies LLBLGen field descriptors for EmployeePayrollRegister rows. The employee and category
 * ids, together with the separate int Year and Month fields, let a query select the decimal
 * figures for one period.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class EmployeePayrollRegisterFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "EmployeePayrollRegister", typeof(int));
        public static EntityField2 EmployeeId => new EntityField2("EmployeeId", "EmployeePayrollRegister", typeof(int));
        public static EntityField2 PayrollCategoryId => new EntityField2("PayrollCategoryId", "EmployeePayrollRegister", typeof(int));
        /// <summary>
        /// Year and Month are separate ints. A range that crosses a year end, such as Month 11 of
        /// year Y through Month 2 of Y+1, needs both (Year = Y and Month &gt;= 11) and (Year = Y+1
        /// and Month &lt;= 2).
        /// </summary>
        public static EntityField2 Year => new EntityField2("Year", "EmployeePayrollRegister", typeof(int));
        public static EntityField2 Month => new EntityField2("Month", "EmployeePayrollRegister", typeof(int));
        /// <summary>
        /// Activity and Adjustment are independent decimal columns. Nothing here combines them, so
        /// a query wanting a total must select or add both.
        /// </summary>
        public static EntityField2 Activity => new EntityField2("Activity", "EmployeePayrollRegister", typeof(decimal));
        public static EntityField2 Adjustment => new EntityField2("Adjustment", "EmployeePayrollRegister", typeof(decimal));
    }
}
