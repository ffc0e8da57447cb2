using VALNEVIK.Huxley.API.Reporting.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.Persistence;
using VALNEVIK.Huxley.Domain.LLBLGen.Persistence.CustomRelationship;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// In-place adjustments to ledger rows, returning the same list for chaining.
    /// </summary>
    static class LedgerExtensions
    {
        /// <summary>
        /// For historical sales, only the side that matches the document's sign is kept. A negative
        /// amount clears the debit and a positive one clears the credit. A zero amount keeps both
        /// sides.
        /// </summary>
        public static IList<RptCustomerLedger> FixupCreditAndDebitAmountsForHistoricalSales(this IList<RptCustomerLedger> result)
        {
            foreach (var invoice in result.Where(a => a.IsHistorical))
            {
                if(invoice.DocumentAmount < 0)
                {
                    invoice.DebitAmount = 0;
                }
                else if(invoice.DocumentAmount > 0)
                {
                    invoice.CreditAmount = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// This mirrors the sales version with the sides swapped, because purchases post the other
        /// way. A negative bill clears the credit and a positive one clears the debit.
        /// </summary>
        public static IList<RptSupplierLedger> FixupCreditAndDebitAmountsForHistoricalPurchases(this IList<RptSupplierLedger> result)
        {
            foreach (var bill in result.Where(a => a.IsHistorical))
            {
                if (bill.DocumentAmount < 0)
                {
                    bill.CreditAmount = 0;
                }
                else if (bill.DocumentAmount > 0)
                {
                    bill.DebitAmount = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Derives the opening balance backwards from the current balance. For example, a current
        /// balance of 500 and a movement of 120 gives an opening balance of 380. Rows whose card id
        /// is missing from balances are left as they are.
        /// </summary>
        public static IList<TLedgerFacet> FixupCardOpeningBalance<TLedgerFacet>(this IList<TLedgerFacet> result, IDictionary<int, decimal> balances)
            where TLedgerFacet : class, IRptLedgerFacet
        {
            // ledger.Card must not be null for any row, because the filter reads Card.Id.
            foreach (var ledger in result.Where(a => balances.ContainsKey(a.Card.Id)))
            {
                ledger.CardOpeningBalance = ledger.CardCurrentBalance - balances[ledger.Card.Id];
            }
            return result;
        }

        private static string GetLedgerMemo(int type, bool displayPayee, string address, string memo)
        {
            switch (type)
            {
                // Only type 14 can show the address in place of the memo, and only when
                // displayPayee is set. Every other type returns the memo.
                case 14:
                    if (displayPayee)
                        return address;
                    return memo;
                default:
                    return memo;
            }
        }
    }
}
