/*
 * Loads the rows of the accrual account transactions report in two database passes and merges
 * them. The first pass reads journal lines. The second reads business event lines and drops any
 * whose event and account pair already came from the first. ReadTransactions builds the query for
 * either source and turns each record into a row, putting the signed amount into Debit or Credit.
 * The merged list is then passed through the filter's compiled FilterExpression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.Entities.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Accounts
{
    /// <summary>
    /// Reads the rows of the accrual account transactions report.
    /// </summary>
    class AccountTransactionsAccrualRepository
    {
        public AccountTransactionsAccrualRepository()
        {
        }

        /// <summary>
        /// The journal lines of the range under the period-13 choice that the filter keeps, and the
        /// paid transactions: the lines of a business event allocated to an account (a positive
        /// amount debits it) that the event's journal does not post to.
        /// </summary>
        public static IEnumerable<IRptAccountTransactionsAccrual> GetAccountTransactionsAccrual(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options option, RptAccountTransactionsAccrualFilterProperties filter)
        {
            var rows = ReadTransactions<RptAccountTransactionsAccrual>(context, fromDate, toDate, option, filter.GetAcctTrxsPredicateExpression(), false);
            // For example, if event 42 posts to account 7 in its journal, the key (42, 7) makes
            // the second pass drop event 42's line for account 7.
            var posted = new HashSet<Tuple<int, int>>(rows.Select(r => Tuple.Create(r.BusinessEventId, r.AccountId)));
            // The second pass is appended after the first, so each pass is sorted on its own but
            // the merged list is not sorted as a whole.
            rows.AddRange(ReadTransactions<RptAccountTransactionsAccrual>(context, fromDate, toDate, option, filter.GetPaidTrxsPredicateExpression(), true)
                .Where(r => !posted.Contains(Tuple.Create(r.BusinessEventId, r.AccountId))));
            return rows.Where(filter.FilterExpression).ToList();
        }

        /// <summary>
        /// The rows of the journal transactions dated in the range under the period-13 choice that
        /// the predicate keeps, in date order: their journal lines, or with fromEventLines the
        /// lines of their business events that carry an account.
        /// </summary>
        internal static List<T> ReadTransactions<T>(IAdapterContext context, DateTime fromDate, DateTime toDate, Period13Options option, IPredicate predicate, bool fromEventLines)
            where T : RptAccountTransactionsAccrual, new()
        {
            // Jobs are loaded up front and looked up by id in the projector; a job id missing from
            // this list throws KeyNotFoundException there.
            var jobs = JobListRepository.GetJobList(context).ToDictionary(j => j.Id);
            // The query is fully read by ToList inside this block, before the adapter is disposed.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var localCurrency = CompanySettingHelper.GetLocalCurrency(adapter, factory);
                // The event-line source inner-joins Account, so only event lines that carry an
                // account are read; the journal-line source comes from
                // JobTransactionRepository.JournalLines.
                var lines = fromEventLines
                    ? factory.JournalTransaction
                        .InnerJoin(factory.BusinessEvent).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId)
                        .InnerJoin(factory.BusinessEventLine).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId)
                        .InnerJoin(factory.Account).On(BusinessEventLineFields.AccountId == AccountFields.RecordId)
                    : JobTransactionRepository.JournalLines(factory)
                        .InnerJoin(factory.BusinessEvent).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId);
                // The date range runs from the start of fromDate to before the next midnight after
                // toDate: a toDate of 31 March at 15:00 keeps everything before 1 April at 00:00.
                // The positions of the selected fields must match the indexes the projector reads.
                var query = factory.Create()
                    .From(lines
                        .LeftJoin(factory.Card).On(BusinessEventFields.CardId == CardFields.RecordId)
                        .LeftJoin(factory.Currency).On(BusinessEventFields.ForeignCurrencyId == CurrencyFields.RecordId))
                    .Where(new PredicateExpression(JournalTransactionFields.DateOccurred >= fromDate.Date)
                        .AddWithAnd(JournalTransactionFields.DateOccurred < toDate.Date.AddDays(1))
                        .AddWithAnd(JobTransactionRepository.GetPeriod13Filter(option))
                        .AddWithAnd(predicate))
                    .Select(fromEventLines ? BusinessEventLineFields.RecordId : JournalLineFields.RecordId, AccountFields.RecordId, AccountFields.AccountIdentifier,
                        AccountFields.AccountName, AccountFields.AcctType, BusinessEventFields.RecordId, BusinessEventFields.Type, JournalTransactionFields.JournalType,
                        JournalTransactionFields.DateOccurred, JournalTransactionFields.DatePosted, BusinessEventFields.Description, JournalTransactionFields.Memo,
                        fromEventLines ? BusinessEventLineFields.Amount : JournalLineFields.Amount, fromEventLines ? (object)Functions.Constant(false) : JournalLineFields.IsCredit,
                        BusinessEventFields.CardId, fromEventLines ? BusinessEventLineFields.JobId : JournalLineFields.JobId, BusinessEventFields.CategoryId,
                        JournalTransactionFields.UserId, CurrencyFields.RecordId, CurrencyFields.Code, BusinessEventFields.DisplayPayee, BusinessEventFields.Address,
                        BusinessEventFields.Memo, CardFields.IsIndividual, CardFields.CompanyName, CardFields.Name, CardFields.Name2)
                    .WithProjector(f =>
                    {
                        // Index 13 is IsCredit, or the constant false for event lines, so
                        // event-line amounts keep their sign. A credit journal line of 50 becomes
                        // -50, which gives Credit 50 and no Debit; a zero amount goes to Debit.
                        var amount = f.Get<bool>(13) ? -f.Get<decimal>(12) : f.Get<decimal>(12);
                        return new T
                        {
                            Id = f.Get<int>(0),
                            Account = new RptAccount { Id = f.Get<int>(1), Identifier = f.Get<string>(2), AccountName = f.Get<string>(3), AccountType = f.Get<AccountType>(4) },
                            AccountId = f.Get<int>(1),
                            BusinessEventId = f.Get<int>(5),
                            EventType = f.Get<BusinessEventOfType>(6),
                            JournalType = f.Get<SourceJournalTypes>(7),
                            Date = f.Get<DateTime>(8),
                            SessionDate = f.Get<DateTime?>(9),
                            IdNumber = f.Get<string>(10),
                            Memo = f.Get<string>(11),
                            Debit = amount >= 0 ? amount : (decimal?)null,
                            Credit = amount < 0 ? -amount : (decimal?)null,
                            CardId = f.Get<int?>(14),
                            Job = f.Get<int?>(15) == null ? null : jobs[f.Get<int>(15)],
                            CategoryId = f.Get<int?>(16),
                            UserId = f.Get<int?>(17),
                            Currency = f.Get<int?>(18) == null ? localCurrency : new RptCurrency { Id = f.Get<int>(18), Code = f.Get<string>(19) },
                            TransactionPayee = GeneralLedgerDetailRepository.GetPayee(f.Get<SourceJournalTypes>(7) == SourceJournalTypes.Disbursements, f.Get<BusinessEventOfType>(6),
                                f.Get<bool>(20), f.Get<string>(21), f.Get<string>(22), CardHelper.GetCardName(f.Get<bool?>(23), f.Get<string>(24), f.Get<string>(25), f.Get<string>(26)))
                        };
                    });
                // Rows are ordered by date, with ties broken by row id.
                return adapter.FetchQuery(query).OrderBy(r => r.Date).ThenBy(r => r.Id).ToList();
            }
        }
    }
}
