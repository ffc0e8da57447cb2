/*
 * Serializable job transaction row whose setters are protected internal, so it is filled from
 * inside its assembly or by subclasses and read through IRptJobTransaction. The journal line's
 * amount, foreign amount and side are kept in internal members. They are exposed as one
 * AmountValue that appears under Debit or Credit. Account details come from an internal
 * RptAccount, and Memo switches to the customer name for accrual journals.
 */
#region

using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.Report.API.Entities;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptJobTransaction : IRptJobTransaction
    {
        /// <summary>
        /// Starts empty, so Memo returns an empty string rather than null when no memo was set on a
        /// non-accrual transaction.
        /// </summary>
        private string _memo = string.Empty;

        #region IRptJobTransaction Members

        public int Id { get; protected internal set; }

        public IRptJob Job { get; protected internal set; }

        public decimal BeginningBalance { get; protected internal set; }

        public int BusinessEventId { get; protected internal set; }

        public BusinessEventOfType EventType { get; protected internal set; }

        public int? CardId { get; protected internal set; }

        public string CustomerName { get; protected internal set; }

        public string EventId { get; protected internal set; }

        public int? UserId { get; protected internal set; }

        public DateTime DateOccurred { get; protected internal set; }

        public string Memo
        {
            get
            {
                // For accrual journals the stored memo is ignored and CustomerName is returned,
                // even if Memo was assigned.
                if (EventType == BusinessEventOfType.AccrualJournal)
                {
                    return CustomerName;
                }
                return _memo;
            }
            protected internal set { _memo = value; }
        }

        public string Notes { get; protected internal set; }

        public string ShippingAddress { get; protected internal set; }

        public IRptAddresses BillingAddress { get; protected internal set; }

        public string TheirInvPoNo { get; protected internal set; }

        public string Terms { get; protected internal set; }

        public DateTime? DueDate { get; protected internal set; }

        public DateTime? PromisedDate { get; protected internal set; }

        public DateTime? SessionDate { get; protected internal set; }

        public int? CategoryId { get; protected internal set; }

        public string CategoryNumber { get; protected internal set; }

        public string CategoryName { get; protected internal set; }

        public string Salesperson { get; protected internal set; }

        public string Comments { get; protected internal set; }

        public string ShipVia { get; protected internal set; }

        public SourceJournalTypes JournalType { get; protected internal set; }

        /// <summary>
        /// Internal, so callers outside the assembly see only the AccountNumber and AccountName
        /// strings derived from it.
        /// </summary>
        internal RptAccount Account { get; set; }

        public string AccountNumber
        {
            get
            {
                // A missing account gives empty strings here and in AccountName, never null.
                return Account != null ? Account.FormattedAccountNumber : string.Empty;
            }
        }

        public string AccountName
        {
            get
            {
                return Account != null ? Account.AccountName : string.Empty;
            }
        }

        public string AllocationMemo { get; protected internal set; }

        public string ItemNumber { get; protected internal set; }

        public string ItemName { get; protected internal set; }

        /// <summary>
        /// Chooses the side: true puts Amount under Credit, false under Debit.
        /// </summary>
        internal bool IsCredit { get; set; }

        internal decimal JournalAmount { get; set; }

        internal decimal? JournalAmountForeign { get; set; }

        public IAmount Amount
        {
            get
            {
                // Built anew on each read, so a change to JournalAmount, JournalAmountForeign or
                // ForeignCurrencyId shows on the next read.
                return new AmountValue(JournalAmount, JournalAmountForeign, ForeignCurrencyId);
            }
        }

        public IAmount Debit
        {
            get
            {
                // Exactly one of Debit and Credit is non-null. With JournalAmount 250 and IsCredit
                // true, Credit holds 250 and Debit is null.
                return IsCredit ? null : Amount;
            }
        }

        public IAmount Credit
        {
            get
            {
                return IsCredit ? Amount : null;
            }
        }

        public int? ForeignCurrencyId { get; protected internal set; }

        public string ForeignCurrencyCode { get; protected internal set; }

        public IRptCurrency Currency { get; protected internal set; }

        #endregion
    }
}
