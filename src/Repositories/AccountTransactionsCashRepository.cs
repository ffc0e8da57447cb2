#region

using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.Entities;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class AccountTransactionsCashRepository
    {
        /// <summary>
        /// The date range and period option are accepted but not used. An empty list is always
        /// returned.
        /// </summary>
        public static IEnumerable<IRptAccountTransactionsCash> GetAccountTransactionsCash(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options option)
        {
            return new List<RptAccountTransactionsCash>()
            { 
                
            };
        }
    }
}
