using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Services.Criteria;
using VALNEVIK.Huxley.Business.BusinessLayer.Reports.Jobs;
using VALNEVIK.Huxley.CommonLedger.Utility;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Interfaces;
using VALNEVIK.Huxley.Services.Reporting.IO;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using DateTime = System.DateTime;

namespace VALNEVIK.Huxley.Report.Services.Repositories {
    internal static partial class JobTransactionRepository {
        #region Methods

        #region Private Methods

        /// <summary>
        /// Sets each row's beginning balance as the job's current balance minus its begin balance.
        /// A job missing from either read counts as zero there.
        /// </summary>
        private static void CalculateBeginningBalance(IEnumerable<RptJobTransaction> rptResults) {
            // JobId must be unique in each read or ToDictionary throws.
            var currentBalances = repository.ReadBalanceForJobOrder(false).ToDictionary(x => x.JobId, x => x.Balance);
            var beginBalances = repository.ReadBalanceForJobOrder(true).ToDictionary(x => x.JobId, x => x.Balance);
            rptResults.ForEach(x => {
                x.BeginningBalance =
                    (currentBalances.ContainsKey(((IRptJob) x.Job).Id) ? currentBalances[((IRptJob) x.Job).Id] : decimal.Zero) -
                    (beginBalances.ContainsKey(((IRptJob) x.Job).Id) ? beginBalances[((IRptJob) x.Job).Id] : decimal.Zero);
            });
        }

        #endregion

        #endregion
    }
}
