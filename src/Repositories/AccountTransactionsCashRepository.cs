#region

using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.QuerySpec;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Repositories.Accounts;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class AccountTransactionsCashRepository
    {
        /// <summary>
        /// The business events that receive or pay money.
        /// </summary>
        private static readonly BusinessEventOfType[] MoneyEventTypes =
        {
            BusinessEventOfType.CustomerReceipt, BusinessEventOfType.CustomerGeneralReceipt, BusinessEventOfType.SupplierPayment,
            BusinessEventOfType.SupplierGeneralPayment, BusinessEventOfType.EFTPayment
        };

        /// <summary>
        /// The money that moved in the range under the period-13 option: the journal lines of the
        /// receipts and payments, in the shape of the accrual report's rows.
        /// </summary>
        public static IEnumerable<IRptAccountTransactionsCash> GetAccountTransactionsCash(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options option)
        {
            return AccountTransactionsAccrualRepository.ReadTransactions<RptAccountTransactionsCash>(context, fromDate, toDate, option, BusinessEventFields.Type.In(MoneyEventTypes), false);
        }
    }
}
