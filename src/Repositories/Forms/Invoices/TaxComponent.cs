/*
 * A plain holder for one event's amounts, tax amount and tax code; [CanBeNull] lets nullability
 * tools flag unchecked reads of those members.
 */
using JetBrains.Annotations;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices
{
	public class TaxComponent
	{
		public int EventId { get; set; }
		[CanBeNull] public decimal? Amount { get; set; }
		[CanBeNull] public decimal? AmountForeign { get; set; }
		public decimal TaxAmount { get; set; }
		[CanBeNull] public decimal? TaxAmountForeign { get; set; }
		[CanBeNull] public string TaxCode { get; set; }
	}
}
