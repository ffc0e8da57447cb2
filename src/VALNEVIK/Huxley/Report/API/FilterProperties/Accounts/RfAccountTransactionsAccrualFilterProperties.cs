using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Accounts
{
    /// <summary>
    /// The journal lines that an account transactions report takes: a null bound, an empty text or
    /// an empty list asks nothing.
    /// </summary>
    public class RfAccountTransactionsAccrualFilterProperties : IRfFilterProperties
    {
        public int SourceJournal { get; set; } = (int)SourceJournalTypes.NotSpecified;
        public IEnumerable<int> AccountFilters { get; set; }
        public RfAccountTransactionsGroupFilter GroupFilter { get; set; } = new RfAccountTransactionsGroupFilter();
    }

    public class RfAccountTransactionsGroupFilter
    {
        public IEnumerable<int> UserIdFilter { get; set; }
        public IEnumerable<int> JobsFilter { get; set; }
        public IEnumerable<int> CardsFilter { get; set; }
        public IEnumerable<int> CategoryFilter { get; set; }
        public IEnumerable<int> CurrencyFilter { get; set; }

        /// <summary>The posting (session) dates, the to date left out.</summary>
        public DateTime? SessionFromFilter { get; set; }
        public DateTime? SessionToFilter { get; set; }

        public string IdFromFilter { get; set; }
        public string IdToFilter { get; set; }
        public decimal? AmountFromFilter { get; set; }
        public decimal? AmountToFilter { get; set; }
        public string MemoPayeeFilter { get; set; }
    }
}
