using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Services
{
    public interface ICategoriesReportsService
    {
        /// <summary>
        /// Takes a date range, a Period13Options choice, card ids and an optional
        /// v19MigrationCutOffDate.
        /// </summary>
        IEnumerable<IRptCategoriesGeneralLedgerDetail> GetCategoriesGeneralLedgerDetail(DateTime fromDate, DateTime toDate, Period13Options period13Option, IEnumerable<int> cardsFilter, DateTime? v19MigrationCutOffDate);
    }
}
