/*
 * Settable filters for a supplier payment history: ranges over id, amount, session date, purchase
 * order and supplier invoice number, a memo text, and id lists for users, currencies and
 * categories.
 */
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    /// <summary>
    /// The ranges of a supplier payment history: an empty bound leaves its side open.
    /// </summary>
    public class SupplierPaymentHistoryFilterGroup
    {
        public string IDFromFilter { get; set; }
        public string IDToFilter { get; set; }
        public decimal? AmountFromFilter { get; set; }
        public decimal? AmountToFilter { get; set; }
        public DateTime? SessionDateFromFilter { get; set; }
        public DateTime? SessionDateToFilter { get; set; }
        public string POFromFilter { get; set; }
        public string POToFilter { get; set; }
        public string SupplierInvoiceNoFromFilter { get; set; }
        public string SupplierInvoiceNoToFilter { get; set; }
        /// <summary>
        /// A single text rather than a range, unlike the paired fields above.
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// These lists, like every bound here, start null because nothing initializes them.
        /// </summary>
        public IEnumerable<int> UserFilters { get; set; }
        public IEnumerable<int> CurrencyFilters { get; set; }
        public IEnumerable<int> CategoryFilters { get; set; }
    }
}
