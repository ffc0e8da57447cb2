/*
 * Declares one payroll report: register summary rows between two dates.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface IPayrollReportsService
    {
        IEnumerable<IRptRegisterSummary> GetRegisterSummary(DateTime fromDate, DateTime toDate);
    }
}
