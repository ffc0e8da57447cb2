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
    internal static class SupplierLedgerRepository
    {
        /// <summary>
        /// The suppliers' bills, debit notes and payments dated in the range as they post to the
        /// suppliers' accounts, each with its supplier's opening balance at fromDate and the balance
        /// after it; a supplier's balance is what is owed to it.
        /// </summary>
        public static IEnumerable<IRptSupplierLedger> GetSupplierLedger(IAdapterContext context, DateTime fromDate, DateTime toDate)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var currentBalances = CardHelper.GetSupplierTransactionAmount(adapter, factory, null);
                return LedgerExtensions.GetLedger<RptSupplierLedger>(adapter, factory, fromDate, toDate, CardType.Supplier, currentBalances,
                        BusinessEventOfType.SupplierInvoice, BusinessEventOfType.SupplierDebitNote,
                        BusinessEventOfType.SupplierPayment, BusinessEventOfType.SupplierGeneralPayment)
                    .FixupCreditAndDebitAmountsForHistoricalPurchases()
                    .FixupCardOpeningBalance(CardHelper.GetSupplierTransactionAmount(adapter, factory, BusinessEventFields.DateOccurred >= fromDate.Date))
                    .FixupRunningBalance(false);
            }
        }
    }
}
