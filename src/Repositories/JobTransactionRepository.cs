/*
 * Lists the job-tagged journal lines of a date range with their business event, card, salesperson,
 * category and currency details, and gives each line its job's balance before the range.
 * GetJobTransaction builds one filter from the job, period-13 and account type choices and adds
 * the date range only for the line query. It then hands the filter without dates to a
 * JobBalanceSource, and CalculateBeginningBalance subtracts that source's two reads. JournalLines,
 * GetPeriod13Filter and ProfitAndLossAccountTypes are also used by JobProfitAndLossRepository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using DateTime = System.DateTime;

namespace VALNEVIK.Huxley.Report.Services.Repositories {
    internal static partial class JobTransactionRepository {
        #region Nested Classes

        /// <summary>
        /// A job id with a signed amount: one line's amount after projection, or the job's sum
        /// after grouping.
        /// </summary>
        internal class JobBalance {

            public int JobId;
            public decimal Balance;
        }

        /// <summary>
        /// Reads the jobs' balances from the journal lines that the report's filter keeps, whatever
        /// their date: debits add and credits take away.
        /// </summary>
        internal class JobBalanceSource {

            private readonly IDataAccessAdapter _adapter;
            private readonly QueryFactory _factory;
            private readonly IPredicate _filter;
            private readonly DateTime _fromDate;

            /// <summary>
            /// The filter is the report's filter without its date range, and the from date marks
            /// where the second balance read starts.
            /// </summary>
            public JobBalanceSource(IDataAccessAdapter adapter, QueryFactory factory, IPredicate filter, DateTime fromDate) {
                _adapter = adapter;
                _factory = factory;
                _filter = filter;
                _fromDate = fromDate;
            }

            /// <summary>
            /// Each job's balance of every line, or with fromStartOfRange of the lines dated on or
            /// after the report's from date.
            /// </summary>
            public IEnumerable<JobBalance> ReadBalanceForJobOrder(bool fromStartOfRange) {
                // Wrapping the shared filter in a new expression lets the date condition be added
                // here without changing _filter, which the other read reuses.
                var filter = new PredicateExpression(_filter);
                if (fromStartOfRange) {
                    // There is only a lower bound, so lines after the report's to date fall in
                    // both reads and cancel out when they are subtracted.
                    filter.AddWithAnd(JournalTransactionFields.DateOccurred >= _fromDate.Date);
                }
                var query = _factory.Create()
                    .From(JournalLines(_factory))
                    .Where(filter)
                    .Select(JournalLineFields.JobId, JournalLineFields.IsCredit, JournalLineFields.Amount)
                    .WithProjector(f => new JobBalance { JobId = f.Get<int>(0), Balance = f.Get<bool>(1) ? -f.Get<decimal>(2) : f.Get<decimal>(2) });
                // Lines are summed per job in memory, and a job with no matching lines gets no
                // entry.
                return _adapter.FetchQuery(query)
                    .GroupBy(b => b.JobId)
                    .Select(g => new JobBalance { JobId = g.Key, Balance = g.Sum(b => b.Balance) })
                    .ToList();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The account types of the profit and loss.
        /// </summary>
        internal static readonly AccountType[] ProfitAndLossAccountTypes = {
            AccountType.Income, AccountType.CostOfSales, AccountType.Expense, AccountType.OtherIncome, AccountType.OtherExpenses
        };

        /// <summary>
        /// The journal lines that carry a job and are dated in the range, under the period-13
        /// choice, of profit and loss accounts only unless includeBalanceSheetAccounts; each row's
        /// beginning balance is its job's balance before fromDate under the same choices.
        /// </summary>
        public static IEnumerable<IRptJobTransaction> GetJobTransaction(IAdapterContext context, ICompanyFile companyFile, DateTime fromDate, DateTime toDate, Period13Options p13Option, bool includeBalanceSheetAccounts) {
            // The projector looks up each line's job in this dictionary. A line whose job is not
            // in the list throws KeyNotFoundException, and a repeated job id makes ToDictionary
            // throw.
            var jobs = JobListRepository.GetJobList(context).ToDictionary(j => j.Id);
            using (var adapter = new HuxleyAdapter(context.DbConnection)) {
                var factory = new QueryFactory();
                // Used as the currency of lines whose business event has no foreign currency.
                var localCurrency = CompanySettingHelper.GetLocalCurrency(adapter, factory);
                // A null from either choice adds no condition: Standard leaves period 13
                // unrestricted, and includeBalanceSheetAccounts drops the account type
                // restriction. This filter is reused, without the date range, for the balance
                // reads.
                var filter = new PredicateExpression(JournalLineFields.JobId != null)
                    .AddWithAnd(GetPeriod13Filter(p13Option))
                    .AddWithAnd(includeBalanceSheetAccounts ? null : AccountFields.AcctType.In(ProfitAndLossAccountTypes));
                // The left joins keep lines whose event has no card, salesperson, category or
                // foreign currency; those fields come back null, so names are built from nullable
                // values. The second Card join is aliased SalesPerson, and its fields are selected
                // through Source. The range runs from the start of the from date to before the day
                // after the to date, so every time on the to date is included.
                var query = factory.Create()
                    .From(JournalLines(factory)
                        .InnerJoin(factory.BusinessEvent).On(JournalTransactionFields.BusinessEventId == BusinessEventFields.RecordId)
                        .LeftJoin(factory.Card).On(BusinessEventFields.CardId == CardFields.RecordId)
                        .LeftJoin(factory.Card.As<CardEntity>("SalesPerson")).On(BusinessEventFields.SalesPersonId == CardFields.RecordId.Source("SalesPerson"))
                        .LeftJoin(factory.Category).On(BusinessEventFields.CategoryId == CategoryFields.RecordId)
                        .LeftJoin(factory.Currency).On(BusinessEventFields.ForeignCurrencyId == CurrencyFields.RecordId))
                    .Where(new PredicateExpression(filter)
                        .AddWithAnd(JournalTransactionFields.DateOccurred >= fromDate.Date)
                        .AddWithAnd(JournalTransactionFields.DateOccurred < toDate.Date.AddDays(1)))
                    .Select(JournalLineFields.RecordId, JournalLineFields.JobId, JournalTransactionFields.BusinessEventId, BusinessEventFields.Type,
                        BusinessEventFields.CardId, BusinessEventFields.Description, JournalTransactionFields.UserId, JournalTransactionFields.DateOccurred,
                        JournalTransactionFields.Memo, JournalTransactionFields.DatePosted, JournalTransactionFields.JournalType, AccountFields.RecordId,
                        AccountFields.AccountIdentifier, AccountFields.AccountName, AccountFields.AcctType, JournalLineFields.Memo,
                        JournalLineFields.IsCredit, JournalLineFields.Amount,
                        CardFields.IsIndividual, CardFields.CompanyName, CardFields.Name, CardFields.Name2,
                        BusinessEventFields.ReferenceForCard, BusinessEventFields.PromisedDate, BusinessEventFields.Comment, BusinessEventFields.CategoryId,
                        CategoryFields.Number, CategoryFields.Name, BusinessEventFields.Address, CardFields.IsIndividual.Source("SalesPerson"),
                        CardFields.CompanyName.Source("SalesPerson"), CardFields.Name.Source("SalesPerson"), CardFields.Name2.Source("SalesPerson"),
                        BusinessEventFields.TermsPaymentType, BusinessEventFields.NumberOfDaysForBalanceDue, BusinessEventFields.DateOccurred,
                        BusinessEventFields.ForeignCurrencyId, CurrencyFields.Code)
                    .WithProjector(f => new RptJobTransaction {
                        Id = f.Get<int>(0),
                        Job = jobs[f.Get<int>(1)],
                        BusinessEventId = f.Get<int>(2),
                        EventType = f.Get<BusinessEventOfType>(3),
                        CardId = f.Get<int?>(4),
                        EventId = f.Get<string>(5),
                        UserId = f.Get<int?>(6),
                        DateOccurred = f.Get<DateTime>(7),
                        Memo = f.Get<string>(8),
                        SessionDate = f.Get<DateTime?>(9),
                        JournalType = f.Get<SourceJournalTypes>(10),
                        Account = new RptAccount { Id = f.Get<int>(11), Identifier = f.Get<string>(12), AccountName = f.Get<string>(13), AccountType = f.Get<AccountType>(14) },
                        AllocationMemo = f.Get<string>(15),
                        IsCredit = f.Get<bool>(16),
                        JournalAmount = f.Get<decimal>(17),
                        CustomerName = CardHelper.GetCardName(f.Get<bool?>(18), f.Get<string>(19), f.Get<string>(20), f.Get<string>(21)),
                        TheirInvPoNo = f.Get<string>(22),
                        PromisedDate = f.Get<DateTime?>(23),
                        Comments = f.Get<string>(24),
                        CategoryId = f.Get<int?>(25),
                        CategoryNumber = f.Get<string>(26),
                        CategoryName = f.Get<string>(27),
                        ShippingAddress = f.Get<string>(28),
                        Salesperson = CardHelper.GetCardName(f.Get<bool?>(29), f.Get<string>(30), f.Get<string>(31), f.Get<string>(32)),
                        DueDate = f.Get<DateTime?>(35) == null ? null : BusinessEventHelper.GetDueDate(f.Get<TermsPaymentType?>(33), f.Get<int>(34), f.Get<DateTime>(35)),
                        ForeignCurrencyId = f.Get<int?>(36),
                        ForeignCurrencyCode = f.Get<string>(37),
                        Currency = f.Get<int?>(36) == null ? localCurrency : new RptCurrency { Id = f.Get<int>(36), Code = f.Get<string>(37) }
                    });
                // Sorting runs in memory after the fetch, by date and then by line id, so lines of
                // one date keep a stable order.
                var rptResults = adapter.FetchQuery(query).OrderBy(x => x.DateOccurred).ThenBy(x => x.Id).ToList();
                // The rows must be fetched before this call, which sets BeginningBalance on each
                // of them.
                CalculateBeginningBalance(rptResults, new JobBalanceSource(adapter, factory, filter, fromDate));
                return rptResults;
            }
        }

        /// <summary>
        /// Journal lines with their transaction and account.
        /// </summary>
        internal static IJoinOperand JournalLines(QueryFactory factory) {
            // The inner joins keep only lines whose transaction and account exist, and they supply
            // the account type and transaction date that the filters use.
            return factory.JournalLine
                .InnerJoin(factory.JournalTransaction).On(JournalLineFields.JournalTransactionId == JournalTransactionFields.RecordId)
                .InnerJoin(factory.Account).On(JournalLineFields.AccountRecordId == AccountFields.RecordId);
        }

        /// <summary>
        /// Null, which adds no condition, when every journal is wanted.
        /// </summary>
        internal static IPredicate GetPeriod13Filter(Period13Options option) {
            // Standard gives null. OnlyLastPeriod keeps lines with Is13Period true, and any other
            // option keeps lines with it false.
            return option == Period13Options.Standard ? null : JournalTransactionFields.Is13Period == (option == Period13Options.OnlyLastPeriod);
        }

        #region Private Methods

        /// <summary>
        /// Sets each row's beginning balance as the job's current balance minus its balance since the
        /// start of the range. A job missing from either read counts as zero there.
        /// </summary>
        private static void CalculateBeginningBalance(IEnumerable<RptJobTransaction> rptResults, JobBalanceSource repository) {
            // Example: all matching lines of a job sum to 500 and those dated from the from date
            // on sum to 120, so each of its rows gets 380, the sum of the lines before the from
            // date. Every row of one job gets the same value.
            var currentBalances = repository.ReadBalanceForJobOrder(false).ToDictionary(x => x.JobId, x => x.Balance);
            var beginBalances = repository.ReadBalanceForJobOrder(true).ToDictionary(x => x.JobId, x => x.Balance);
            rptResults.ForEach(x => {
                x.BeginningBalance =
                    (currentBalances.ContainsKey(x.Job.Id) ? currentBalances[x.Job.Id] : decimal.Zero) -
                    (beginBalances.ContainsKey(x.Job.Id) ? beginBalances[x.Job.Id] : decimal.Zero);
            });
        }

        #endregion

        #endregion
    }
}
