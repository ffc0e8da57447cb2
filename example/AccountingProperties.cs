/*
 * Holds a company file's current fiscal year and last fiscal month. StartOfFinancialYear is
 * recomputed from both values each time it is read.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    public class AccountingProperties : IAccountingProperties
    {
        public int CurrentFiscalYear { get; set; }
        public int LastFiscalMonth { get; set; }
        public DateTime StartOfFinancialYear => DateUtility.GetStartOfFinancialYear(CurrentFiscalYear, LastFiscalMonth);
    }
}
