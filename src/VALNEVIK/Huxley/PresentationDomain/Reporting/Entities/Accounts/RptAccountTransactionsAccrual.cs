/*
 * A serializable row for one account posting in accrual reports. It carries the account, the
 * business event and its type, the source journal, the dates, the payee, the debit and the credit.
 * It also carries an optional card, job, category, user and currency. RptAccountTransactionsCash
 * inherits every member and adds none.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.Report.API.Entities.Accounts;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts
{
    /// <summary>
    /// One posting to an account, with its transaction's source.
    /// </summary>
    [Serializable]
    public class RptAccountTransactionsAccrual : IRptAccountTransactionsAccrual
    {
        public int Id { get; set; }
        public RptAccount Account { get; set; }
        public int AccountId { get; set; }
        public int BusinessEventId { get; set; }
        public BusinessEventOfType EventType { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Unlike Date, SessionDate is nullable and may be absent.
        /// </summary>
        public DateTime? SessionDate { get; set; }
        public string IdNumber { get; set; }
        public string Memo { get; set; }
        public string TransactionPayee { get; set; }
        /// <summary>
        /// Debit and Credit are both nullable, so a row can leave either one unset.
        /// </summary>
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
        public int? CardId { get; set; }
        public IRptJob Job { get; set; }
        public int? CategoryId { get; set; }
        public int? UserId { get; set; }
        public IRptCurrency Currency { get; set; }
    }
}
