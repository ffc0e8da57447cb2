/*
 * Build and adjust customer and supplier ledger rows for reports. GetLedger reads the journal
 * lines of card events and folds them into one row per journal transaction, with debit and credit
 * totals, the card summary, its current balance and the currency. The fixups change that list in
 * place and return it for chaining. Historical rows have one side zeroed by the sign of the
 * document amount, and FixupCardOpeningBalance derives opening balances from current balances.
 * FixupRunningBalance needs that opening balance and walks each card's rows to set transaction
 * amounts and balances.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    static class LedgerExtensions
    {
        public static IList<RptCustomerLedger> FixupCreditAndDebitAmountsForHistoricalSales(this IList<RptCustomerLedger> result)
        {
            // Only historical sales change. A negative document amount clears the debit, a
            // positive one clears the credit, and a zero amount leaves both as read.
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

        public static IList<RptSupplierLedger> FixupCreditAndDebitAmountsForHistoricalPurchases(this IList<RptSupplierLedger> result)
        {
            // Purchases take the opposite sides to sales: a negative amount clears the credit and
            // a positive one clears the debit. Zero amounts and non-historical rows are untouched.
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

        public static IList<TLedgerFacet> FixupCardOpeningBalance<TLedgerFacet>(this IList<TLedgerFacet> result, IDictionary<int, decimal> balances)
            where TLedgerFacet : class, IRptLedgerFacet
        {
            // Rows whose card has no entry in balances keep their opening balance. Every row must
            // have a Card, since its Id is read in the filter.
            foreach (var ledger in result.Where(a => balances.ContainsKey(a.Card.Id)))
            {
                // The opening balance is the current balance minus the looked-up amount: a current
                // balance of 500 with 120 in balances gives 380.
                ledger.CardOpeningBalance = ledger.CardCurrentBalance - balances[ledger.Card.Id];
            }
            return result;
        }

        /// <summary>
        /// One row per journal transaction of the cards' events of the given types dated in the
        /// range, with the debits and credits that it posts to the event's card account, the card's
        /// balance from currentBalances and the local currency, in card and date order.
        /// </summary>
        internal static List<TLedger> GetLedger<TLedger>(IDataAccessAdapter adapter, QueryFactory factory, DateTime fromDate, DateTime toDate,
            CardType cardType, IDictionary<int, decimal> currentBalances, params BusinessEventOfType[] eventTypes)
            where TLedger : RptLedgerFacet, new()
        {
            // Card summaries are loaded once for all cards of cardType and then looked up by id in
            // the projector. The main query filters on the same card type, so each event's card is
            // drawn from that set.
            var cardIdQuery = factory.Create().Where(CardFields.CardType == cardType).Select(CardFields.RecordId).WithProjector(f => f.Get<int>(0));
            var cards = CardHelper.GetCardSummary(adapter, factory, cardIdQuery, new CardHelper.CardSummaryOptions());
            var currency = CompanySettingHelper.GetLocalCurrency(adapter, factory);
            // Only journal lines posted to the event's own account are kept, so lines on other
            // accounts of the same transaction stay out of the totals. The window runs from
            // fromDate's date up to, but not including, the day after toDate's date, so events at
            // any time on toDate's day are included.
            var query = factory.Create()
                .From(factory.JournalLine
                    .InnerJoin(factory.JournalTransaction).On(JournalLineFields.JournalTransactionId == JournalTransactionFields.RecordId)
                    .InnerJoin(factory.BusinessEvent).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId)
                    .InnerJoin(factory.Card).On(BusinessEventFields.CardId == CardFields.RecordId))
                .Where(new PredicateExpression(BusinessEventFields.Type.In(eventTypes))
                    .AddWithAnd(CardFields.CardType == cardType)
                    .AddWithAnd(JournalLineFields.AccountRecordId == BusinessEventFields.AccountId)
                    .AddWithAnd(BusinessEventFields.DateOccurred >= fromDate.Date)
                    .AddWithAnd(BusinessEventFields.DateOccurred < toDate.Date.AddDays(1)))
                .Select(JournalTransactionFields.RecordId, JournalTransactionFields.JournalType, BusinessEventFields.RecordId, BusinessEventFields.CardId,
                    BusinessEventFields.DateOccurred, BusinessEventFields.Type, BusinessEventFields.DisplayPayee, BusinessEventFields.Address,
                    BusinessEventFields.Memo, BusinessEventFields.Description, BusinessEventFields.CachedAmount, BusinessEventFields.CachedTaxAmount,
                    BusinessEventFields.IsHistorical, BusinessEventFields.ReferenceForCard, JournalLineFields.IsCredit, JournalLineFields.Amount)
                .WithProjector(f => new
                {
                    TransactionId = f.Get<int>(0),
                    Ledger = new TLedger
                    {
                        JournalType = f.Get<int>(1),
                        Id = f.Get<int>(2),
                        Card = cards[f.Get<int>(3)],
                        CardCurrentBalance = currentBalances.TryGetValue(f.Get<int>(3), out var balance) ? balance : decimal.Zero,
                        Currency = currency,
                        DateOccurred = f.Get<DateTime>(4),
                        Memo = GetLedgerMemo(f.Get<int>(5), f.Get<bool>(6), f.Get<string>(7), f.Get<string>(8)),
                        DocumentNumber = f.Get<string>(9),
                        DocumentAmount = f.Get<decimal>(10) + f.Get<decimal>(11),
                        IsHistorical = f.Get<bool>(12),
                        ReferenceForCard = f.Get<string>(13)
                    },
                    IsCredit = f.Get<bool>(14),
                    Amount = f.Get<decimal>(15)
                });
            // Each journal line is one projected row, so rows are grouped by transaction. The
            // ledger fields come only from the transaction, its event and its card, so the first
            // row's copy stands for the group. Debits and credits are summed over the lines: a 100
            // debit line and a 30 credit line give DebitAmount 100 and CreditAmount 30.
            return adapter.FetchQuery(query)
                .GroupBy(l => l.TransactionId)
                .Select(t =>
                {
                    var ledger = t.First().Ledger;
                    ledger.DebitAmount = t.Where(l => !l.IsCredit).Sum(l => l.Amount);
                    ledger.CreditAmount = t.Where(l => l.IsCredit).Sum(l => l.Amount);
                    return ledger;
                })
                .OrderBy(l => l.Card.Id).ThenBy(l => l.DateOccurred).ThenBy(l => l.Id)
                .ToList();
        }

        /// <summary>
        /// Sets each row's transaction amount, debits less credits (or credits less debits when
        /// debits take from the card's balance), and the card's balance after it, running on from
        /// its opening balance in the rows' order; FixupCardOpeningBalance sets that first.
        /// </summary>
        internal static IList<TLedgerFacet> FixupRunningBalance<TLedgerFacet>(this IList<TLedgerFacet> result, bool debitsIncrease)
            where TLedgerFacet : RptLedgerFacet
        {
            foreach (var card in result.GroupBy(l => l.Card.Id))
            {
                // Each card's running balance starts from its first row's opening balance, and
                // rows keep their list order within a card because GroupBy keeps source order. For
                // example, an opening balance of 380 with debitsIncrease, a 100 debit and a 30
                // credit gives a transaction amount of 70 and a balance of 450.
                var balance = card.First().CardOpeningBalance;
                foreach (var ledger in card)
                {
                    ledger.TransactionAmount = debitsIncrease ? ledger.DebitAmount - ledger.CreditAmount : ledger.CreditAmount - ledger.DebitAmount;
                    balance += ledger.TransactionAmount;
                    ledger.Balance = balance;
                }
            }
            return result;
        }

        internal static string GetLedgerMemo(int type, bool displayPayee, string address, string memo)
        {
            switch (type)
            {
                // Only an EFT payment can show the address in place of the memo, and only when
                // displayPayee is set. Every other type returns the memo.
                case (int)BusinessEventOfType.EFTPayment:
                    if (displayPayee)
                        return address;
                    return memo;
                default:
                    return memo;
            }
        }
    }
}
