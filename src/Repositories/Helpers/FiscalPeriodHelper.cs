using System;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Helpers
{
    /// <summary>
    ///     The Fiscal Period Helper will return the fiscal year and fiscal month for a given date or 
    ///     get a date from a fiscal year.
    /// </summary>
    public class FiscalPeriodHelper
    {
        private readonly int _currentFinancialYear;
        private readonly int _lastFiscalmonth;
        private DateTime _startOfFinancialYear;

        /// <summary>
        ///     Creates a new fiscal year helper.
        /// </summary>
        /// <param name="currentFinancialYear">The current financial year.</param>
        /// <param name="lastFiscalMonth">The last fiscal month.</param>
        public FiscalPeriodHelper(int currentFinancialYear, int lastFiscalMonth)
        {
            _currentFinancialYear = currentFinancialYear;
            _lastFiscalmonth = lastFiscalMonth;
            _startOfFinancialYear = DateUtility.GetStartOfFinancialYear(currentFinancialYear, lastFiscalMonth);
        }

        /// <summary>
        ///     Creates a new fiscal year helper.
        /// </summary>
        /// <param name="accountingProperties">The accounting properties.</param>
        public FiscalPeriodHelper(IAccountingProperties accountingProperties)
        {
            _currentFinancialYear = accountingProperties.CurrentFiscalYear;
            _lastFiscalmonth = accountingProperties.LastFiscalMonth;
            _startOfFinancialYear = accountingProperties.StartOfFinancialYear;
        }

        /// <summary>
        ///     The fiscal year of the business
        /// </summary>
        public int CurrentFinancialYear
        {
            get { return _currentFinancialYear; }
        }

        /// <summary>
        ///     The date of the end of the financial year
        /// </summary>
        public DateTime CurrentFinancialYearEndDate
        {
            get
            {
                return DateUtility.GetEndOfFinancialYearSecond(CurrentFinancialYear, _lastFiscalmonth);
            }
        }

        /// <summary>
        /// Reads the single accounting properties row; Single throws if there are none or several.
        /// Returns null when the date's fiscal year is outside the years GetFiscalStartDate
        /// searches.
        /// </summary>
        public static DateTime? GetFiscalStartDate(HuxleyAdapter adapter, DateTime date)
        {
            var accountingPropertiesEntity = adapter.FetchQueryEntity(new QueryFactory().AccountingProperty).Single();

            var fiscalCalculator = new FiscalPeriodHelper(accountingPropertiesEntity.CurrentFiscalYear, accountingPropertiesEntity.LastFiscalMonth);

            int fiscalYear;
            int fiscalMonth;
            DateUtility.GetFinancialYearAndPeriod(date, false, accountingPropertiesEntity.LastFiscalMonth, accountingPropertiesEntity.CurrentFiscalYear, out fiscalYear, out fiscalMonth);

            return fiscalCalculator.GetFiscalStartDate(fiscalYear);
        }

        /// <summary>
        ///     Determines the Fiscal Year for a given date. A fiscal year is defined as 1 year of the business.
        /// </summary>
        /// <param name="date">The date.</param>
        public void GetFiscalPeriodData(DateTime date, out int fiscalYear, out int fiscalMonth, out DateTime fiscalStartDate, out DateTime fiscalEndDate)
        {
            fiscalYear = date.Year;
            fiscalMonth = date.Month;
            
            // Shifts the calendar month so the month after _lastFiscalmonth becomes month 1. With
            // a last fiscal month of 6, July gives 7 + 6 = 13, which wraps to month 1 of the next
            // year, and June gives 12. The fiscal year is named by the calendar year it ends in.
            fiscalMonth = fiscalMonth + (12 - _lastFiscalmonth);
            if (fiscalMonth > 12)
            {
                fiscalMonth = fiscalMonth - 12;
                fiscalYear = fiscalYear + 1;
            }

            DateTime fiscalFinYearStart = _startOfFinancialYear;

            fiscalStartDate = fiscalFinYearStart;
            fiscalEndDate = CurrentFinancialYearEndDate;

            // The start and end dates move by whole years from the current financial year, as
            // many as the date's fiscal year is from it; fiscalYear is not changed here.
            var yearOffset = fiscalYear - CurrentFinancialYear;
            if (date >= fiscalFinYearStart.AddYears(1))
            {
                fiscalStartDate = fiscalStartDate.AddYears(yearOffset);
                fiscalEndDate = fiscalEndDate.AddYears(yearOffset);
                return;
            }
            if (date < fiscalFinYearStart && date >= fiscalFinYearStart.AddYears(-1))
            {
                fiscalStartDate = fiscalStartDate.AddYears(-1);
                fiscalEndDate = fiscalEndDate.AddYears(-1);
                return;
            }
            // For dates more than a year before the current start, the shift is the same
            // difference in fiscal years.
            if (date < fiscalFinYearStart.AddYears(-1))
            {
                fiscalStartDate = fiscalStartDate.AddYears(yearOffset);
                fiscalEndDate = fiscalEndDate.AddYears(yearOffset);
            }
        }

        public void GetFiscalPeriodData(DateTime date, out int fiscalYear, out int fiscalMonth)
        {
            DateTime fiscalStartDate, fiscalEndDate;
            GetFiscalPeriodData(date, out fiscalYear, out fiscalMonth, out fiscalStartDate, out fiscalEndDate);
        }

        public int GetFiscalYear(DateTime date)
        {
            int year;
            int month;

            GetFiscalPeriodData(date, out year, out month);

            return year;
        }

        /// <summary>
        ///     Gets the fiscal year modifier for a given fiscal year.
        /// </summary>
        /// <param name="fiscalYear">The fiscal year.</param>
        /// <returns>The fiscal year modifier</returns>
        public FinancialYearModifiers GetFiscalYearModifier(int fiscalYear)
        {
            // Only the years next to the current one get a named modifier; every other year is
            // OutOfRange.
            if (fiscalYear == CurrentFinancialYear - 1) return FinancialYearModifiers.Last;
            if (fiscalYear == CurrentFinancialYear) return FinancialYearModifiers.CurrentYear;
            if (fiscalYear == CurrentFinancialYear + 1) return FinancialYearModifiers.Next;

            return FinancialYearModifiers.OutOfRange;
        }

        /// <summary>
        ///     Gets the fiscal year modifier for a given date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>The fiscal year modifier</returns>
        public FinancialYearModifiers GetFiscalYearModifier(DateTime date)
        {
            var fiscalYear = GetFiscalYear(date);
            return GetFiscalYearModifier(fiscalYear);
        }

        /// <summary>
        ///     Works backwards to find the Fiscal Start Date for a given fiscal year i.e Chart of accounts in Huxley request YTD 
        ///     wherewould want to know what the FiscalStart Date and End Date for a given fiscal year i.e. going back one year starting at 
        ///     current fiscal date.
        /// 
        /// </summary>
        /// <param name="fiscalYear">The fiscal year.</param>
        public DateTime? GetFiscalStartDate(int fiscalYear)
        {
            // Starts one year after the current fiscal start and steps back one year at a time,
            // seven dates in all. Only fiscal years from next year back to five before the current
            // one can be found; any other year returns null.
            var date = _startOfFinancialYear.AddYears(1);
            for (var i = 1; i >= -5; i--)
            {
                int year;
                int month;
                DateTime start;
                DateTime end;
                GetFiscalPeriodData(date, out year, out month, out start, out end);
                if (year == fiscalYear)
                    return start;

                date = date.AddYears(-1);
            }
            return null;
        }

    }
}
