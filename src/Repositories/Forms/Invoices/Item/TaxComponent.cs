/*
 * Mutable data holder for one tax entry: event id, amounts and code.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices.Item
{
    public class TaxComponent
    {
        public int EventId { get; set; }
        /// <summary>
        /// Nullable, unlike TaxAmount, so a missing amount stays distinct from zero.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxCode { get; set; }
    }
}
