using System;

namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>
    /// Calendar and fiscal-year dates. A fiscal year is named by the calendar year it ends in, and ends
    /// with its last fiscal month.
    /// </summary>
    public static class DateUtility
    {
        /// <summary>
        /// With a last fiscal month of 6, fiscal year 2027 starts on 1 July 2026.
        /// </summary>
        public static DateTime GetStartOfFinancialYear(int financialYear, int lastFiscalMonth)
        {
            return new DateTime(financialYear, lastFiscalMonth, 1).AddMonths(-11);
        }

        /// <summary>
        /// The last second of the fiscal year: 30 June 2027 23:59:59 for 2027 with a last fiscal month of 6.
        /// </summary>
        public static DateTime GetEndOfFinancialYearSecond(int financialYear, int lastFiscalMonth)
        {
            return new DateTime(financialYear, lastFiscalMonth, 1).AddMonths(1).AddSeconds(-1);
        }

        /// <summary>
        /// The fiscal year and the month within it (1 to 12) of a date: with a last fiscal month of 6,
        /// July 2026 is month 1 of 2027. The period-13 flag and the current year do not change it.
        /// </summary>
        public static void GetFinancialYearAndPeriod(DateTime date, bool isPeriod13, int lastFiscalMonth, int currentFiscalYear, out int financialYear, out int period)
        {
            period = date.Month + 12 - lastFiscalMonth;
            financialYear = date.Year;
            if (period > 12)
            {
                period -= 12;
                financialYear++;
            }
        }

        /// <summary>
        /// The last second of the date's day.
        /// </summary>
        public static DateTime GetEndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        public static DateTime GetFirstDayOfThisMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime GetLastDayOfThisMonth(DateTime date)
        {
            return GetFirstDayOfThisMonth(date).AddMonths(1).AddDays(-1);
        }

        public static bool IsFirstDayInMonth(DateTime date)
        {
            return date.Day == 1;
        }

        public static bool IsLastDayInMonth(DateTime date)
        {
            return date.Date == GetLastDayOfThisMonth(date);
        }
    }
}
