using System;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.API.Core
{
    public static class AccountingPropertiesExtensions
    {
        /// <summary>
        /// The first day of the fiscal year that holds the date: 1 July 2026 for any date from July
        /// 2026 to June 2027 with a last fiscal month of 6.
        /// </summary>
        public static DateTime GetFiscalYearStart(this IAccountingProperties properties, DateTime date)
        {
            return DateUtility.GetStartOfFinancialYear(date.Month > properties.LastFiscalMonth ? date.Year + 1 : date.Year, properties.LastFiscalMonth);
        }
    }
}
