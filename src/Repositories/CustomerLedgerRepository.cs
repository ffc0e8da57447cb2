using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class CustomerLedgerRepository
    {
        /// <summary>
        /// The customers' invoices, credit notes and receipts dated in the range as they post to the
        /// customers' accounts, each with its customer's opening balance at fromDate and the balance
        /// after it.
        /// </summary>
        public static IEnumerable<IRptCustomerLedger> GetCustomerLedger(IAdapterContext context, DateTime fromDate, DateTime toDate)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var currentBalances = CardHelper.GetCustomerTransactionAmount(adapter, factory, null);
                return LedgerExtensions.GetLedger<RptCustomerLedger>(adapter, factory, fromDate, toDate, CardType.Customer, currentBalances,
                        BusinessEventOfType.CustomerInvoice, BusinessEventOfType.CustomerCreditNote,
                        BusinessEventOfType.CustomerReceipt, BusinessEventOfType.CustomerGeneralReceipt)
                    .FixupCreditAndDebitAmountsForHistoricalSales()
                    .FixupCardOpeningBalance(CardHelper.GetCustomerTransactionAmount(adapter, factory, BusinessEventFields.DateOccurred >= fromDate.Date))
                    .FixupRunningBalance(true);
            }
        }
    }
}
