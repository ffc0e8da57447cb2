/*
 * Builds the filters for the accrual account transactions report in two stages. The two IPredicate
 * methods narrow the database queries, one for journal-line transactions and one for paid
 * transactions read from business event lines. FilterExpression then compiles an in-memory test
 * for the fetched rows. AccountTransactionsAccrualRepository calls both predicates first and
 * applies FilterExpression to the merged rows.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API.Entities.Accounts;
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    public class RptAccountTransactionsAccrualFilterProperties : RptBaseFilterProperties<IRptAccountTransactionsAccrual, RfAccountTransactionsAccrualFilterProperties>
    {
        public RptAccountTransactionsAccrualFilterProperties(RfAccountTransactionsAccrualFilterProperties filterProperties) : base(filterProperties)
        {
        }

        /// <summary>
        /// ANDs the journal type, user, posted-date range, journal-line account, job and card tests
        /// into one predicate for the journal-line query.
        /// </summary>
        public IPredicate GetAcctTrxsPredicateExpression()
        {
            if (Properties == null)
                return null;

            // The posted-date bounds form a half-open range: from the session-from value inclusive
            // up to the session-to value exclusive.
            return new PredicateExpression()
                .AddWithAnd(JournalTransactionPredicates.GetJournalTypePredicate(ComparisonOperator.Equal, (SourceJournalTypes)Properties.SourceJournal))
                .AddWithAnd(JournalTransactionPredicates.GetUserIdPredicate(Properties.GroupFilter.UserIdFilter))
                .AddWithAnd(JournalTransactionPredicates.GetDatePostedPredicate(ComparisonOperator.GreaterEqual, Properties.GroupFilter.SessionFromFilter))
                .AddWithAnd(JournalTransactionPredicates.GetDatePostedPredicate(ComparisonOperator.LesserThan, Properties.GroupFilter.SessionToFilter))
                .AddWithAnd(JournalLinePredicates.GetAccountIdPredicate(Properties.AccountFilters))
                .AddWithAnd(JournalLinePredicates.GetJobIdPredicate(Properties.GroupFilter.JobsFilter))
                .AddWithAnd(BusinessEventPredicates.GetCardIdPredicate(Properties.GroupFilter.CardsFilter));
        }

        /// <summary>
        /// Same as GetAcctTrxsPredicateExpression, but without the job and card tests, and it
        /// matches the account on the business event line instead of the journal line;
        /// FilterExpression still applies the job and card tests to these rows later.
        /// </summary>
        public IPredicate GetPaidTrxsPredicateExpression()
        {
            if (Properties == null)
                return null;

            return new PredicateExpression()
                .AddWithAnd(JournalTransactionPredicates.GetJournalTypePredicate(ComparisonOperator.Equal, (SourceJournalTypes)Properties.SourceJournal))
                .AddWithAnd(JournalTransactionPredicates.GetUserIdPredicate(Properties.GroupFilter.UserIdFilter))
                .AddWithAnd(JournalTransactionPredicates.GetDatePostedPredicate(ComparisonOperator.GreaterEqual, Properties.GroupFilter.SessionFromFilter))
                .AddWithAnd(JournalTransactionPredicates.GetDatePostedPredicate(ComparisonOperator.LesserThan, Properties.GroupFilter.SessionToFilter))
                .AddWithAnd(BusinessEventLinePredicates.GetAccountIdPredicate(Properties.AccountFilters));
        }

        /// <summary>
        /// Starts from an always-true expression, ANDs one test for each filter that is set, and
        /// compiles the result, so each read of the property builds a new delegate. The lambdas
        /// read Properties through this, so the filter values are read when a row is tested, not
        /// when the delegate is built.
        /// </summary>
        public override Func<IRptAccountTransactionsAccrual, bool> FilterExpression
        {
            get
            {
                var predicate = PredicateBuilder.True<IRptAccountTransactionsAccrual>();

                if (Properties != null)
                {
                    // A null or empty account list adds no test, so every account passes.
                    if (Properties.AccountFilters != null && Properties.AccountFilters.Any())
                        predicate = predicate.And(t => Properties.AccountFilters.Contains(t.AccountId));

                    if (!string.IsNullOrEmpty(Properties.GroupFilter.IdFromFilter))
                    {
                        // The comparer is built once, outside the lambda, so it is not rebuilt for
                        // each row.
                        var idComparerFrom = new IDComparer(Properties.GroupFilter.IdFromFilter);
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => idComparerFrom.CompareTo(a.IdNumber) >= 0);
                    }

                    if (!string.IsNullOrEmpty(Properties.GroupFilter.IdToFilter))
                    {
                        var idComparerTo = new IDComparer(Properties.GroupFilter.IdToFilter);
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => idComparerTo.CompareTo(a.IdNumber) <= 0);
                    }

                    // The debit and credit range tests are always added, and a row passes only if
                    // IsInRange accepts both of its amounts, one of which the repository leaves
                    // null.
                    predicate = predicate.And<IRptAccountTransactionsAccrual>(a =>
                        AmountComparer.Instance.IsInRange(a.Debit, Properties.GroupFilter.AmountFromFilter, Properties.GroupFilter.AmountToFilter));

                    predicate = predicate.And<IRptAccountTransactionsAccrual>(a =>
                        AmountComparer.Instance.IsInRange(a.Credit, Properties.GroupFilter.AmountFromFilter, Properties.GroupFilter.AmountToFilter));

                    // The match ignores case because both strings are upper-cased; once this
                    // filter is set, a row with an empty payee is dropped.
                    if (!string.IsNullOrEmpty(Properties.GroupFilter.MemoPayeeFilter))
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => !string.IsNullOrEmpty(a.TransactionPayee) && a.TransactionPayee.ToUpper().Contains(Properties.GroupFilter.MemoPayeeFilter.ToUpper()));

                    // From here on, each non-empty id list also drops rows that have no value for
                    // that field, such as a row with no card when cards are filtered.
                    if (Properties.GroupFilter.CardsFilter != null && Properties.GroupFilter.CardsFilter.Any())
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => a.CardId != null && Properties.GroupFilter.CardsFilter.Contains(a.CardId.Value));

                    if (Properties.GroupFilter.JobsFilter != null && Properties.GroupFilter.JobsFilter.Any())
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => a.Job != null && Properties.GroupFilter.JobsFilter.Contains(a.Job.Id));

                    if (Properties.GroupFilter.CategoryFilter != null && Properties.GroupFilter.CategoryFilter.Any())
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => a.CategoryId != null && Properties.GroupFilter.CategoryFilter.Contains(a.CategoryId.Value));

                    if (Properties.GroupFilter.UserIdFilter != null && Properties.GroupFilter.UserIdFilter.Any())
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(a => a.UserId != null && Properties.GroupFilter.UserIdFilter.Contains(a.UserId.Value));

                    // Currency is compared by Id; the repository gives the local currency to rows
                    // with no foreign currency, so those rows have one to compare.
                    if (Properties.GroupFilter.CurrencyFilter != null && Properties.GroupFilter.CurrencyFilter.Any())
                        predicate = predicate.And<IRptAccountTransactionsAccrual>(t => t.Currency != null && Properties.GroupFilter.CurrencyFilter.Contains(t.Currency.Id));
                }

                return predicate.Compile();
            }
        }
    }
}
