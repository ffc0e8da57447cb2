/*
 * Serializable row for a category general ledger detail report. It stores a signed Amount
 * internally and exposes it split into Debit and Credit columns. It also flattens an attached job
 * and currency into plain columns, which fall back to empty strings, nulls or false when either
 * object is missing. Amount and Job are internal, so only this assembly sets them.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCategoriesGeneralLedgerDetail : IRptCategoriesGeneralLedgerDetail
    {
        public int Id { get; set; }
        public int? AccountId { get; set; }
        public int? CategoryID { get; set; }
        public decimal BeginningBalance { get; set; }
        public bool Is13Period { get; set; }
        public string AccountName { get; set; }
        public string AccountIdentifier { get; set; }
        public short AccountType { get; set; }
        public string CategoryDescription { get; set; }
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public int EventType { get; set; }
        public string Identifier { get; set; }
        public string Source { get; set; }
        public DateTime? Date { get; set; }
        public string Memo { get; set; }
        public string AllocationMemo { get; set; }
        /// <summary>
        /// Signed amount: non-negative values surface as Debit and negative ones as Credit, and a
        /// null amount leaves both columns null.
        /// </summary>
        internal decimal? Amount { get; set; }
		public decimal? Debit
		{
			// Zero counts as a debit, so an Amount of 0 gives Debit 0 and Credit null.
			get => Amount >= 0 ? Amount : null;
		}
		public decimal? Credit
		{
			// The sign is flipped so credits read as positive: an Amount of -25.50 gives Credit
			// 25.50 and Debit null.
			get => Amount < 0 ? Amount * -1 : null;
		}
		internal RptJob Job { get; set; }
		public int? JobId => Job?.Id;
		/// <summary>
		/// IsActive and JobStatus both read Job.IsVisible, and both return false, never null, when
		/// there is no job.
		/// </summary>
		public bool? IsActive => Job != null && Job.IsVisible;
		public bool? JobStatus => Job != null && Job.IsVisible;
		public bool? IsTrackingReimbursements => Job != null && Job.IsTrackingReimbursements;
		/// <summary>
		/// The job text columns return string.Empty when Job is null, while the job date, id and
		/// percentage columns return null.
		/// </summary>
		public string JobName => Job == null ? string.Empty : Job.Name;
		public string JobDescription => Job == null ? string.Empty : Job.Description;
		public string JobContact => Job == null ? string.Empty : Job.Contact;
		public string JobIdentifier => Job == null ? string.Empty : Job.Identifier;
		public string SubJobIdentifier => Job == null ? string.Empty : Job.SubJobOf;
		public double? PercentageComplete => Job == null ? (double?)null : Job.PercentCompleted;
		public DateTime? StartDate => Job?.StartDate;
		public DateTime? FinishDate => Job?.EndDate;
		public string JobManager => Job == null ? string.Empty : Job.Manager;
		public string LinkedCustomer => Job == null ? string.Empty : Job.LinkedCustomerName;

		public string CardName { get; set; }
		public string TaxCode { get; set; }
		public decimal TaxAmount { get; set; }
		public string InvoicesOrPO { get; set; }
		public string Comments { get; set; }
		public string Salesman { get; set; }
		public DateTime? PromisedDate { get; set; }
		public DateTime? ReconciledDate { get; set; }
		public string Terms { get; set; }
		public DateTime? DueDate { get; set; }
	    /// <summary>
	    /// The currency columns follow the same pattern from CurrencyType: when it is unset they
	    /// give a null id and an empty code and description.
	    /// </summary>
	    public int? ForeignCurrencyId => CurrencyType == null ? (int?)null : CurrencyType.Id;
	    public string Currency => CurrencyType == null ? string.Empty : CurrencyType.Code;
	    public string Description => CurrencyType == null ? string.Empty : CurrencyType.Description;
	    public IRptCurrency CurrencyType { get; set; }
        public bool IsActiveState { get; set; }
        public DateTime? SessionDate { get; set; }
        public int? JournalType { get; set; }
	    public int? CardId { get; set; }
	    public int? BusinessEventID { get; set; }
	    public int UserId { get; set; }
	}
}
