/*
 * A serializable row for the general ledger detail report. It holds the account with its opening
 * and closing amounts through RptAccountCustom, the business event, the event type and a system
 * flag. It also holds the date, the id number, the journal type and the memo.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts
{
    /// <summary>
    /// One journal line of the general ledger: the amount stands in Debit or Credit by IsCredit.
    /// </summary>
    [Serializable]
    public class RptGeneralLedgerDetail : IRptGeneralLedgerDetail
    {
        public int Id { get; set; }
        public RptAccountCustom Account { get; set; }
        public int AccountId { get; set; }
        public int BusinessEventId { get; set; }
        public BusinessEventOfType BusinessEventType { get; set; }
        public bool IsSystem { get; set; }
        public DateTime Date { get; set; }
        public string IdNumber { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public string Memo { get; set; }
        public bool IsCredit { get; set; }
        /// <summary>
        /// Debit and Credit are plain decimals that cannot be null, unlike those of the accrual
        /// posting row.
        /// </summary>
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }
}
