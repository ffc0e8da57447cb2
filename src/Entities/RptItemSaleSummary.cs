/*
 * Serializable item sale summary row plus its composite; RptItemSaleDetail extends this row. Most
 * members are plain data and linked summaries, such as category, salesperson, item, location,
 * customer, shipping method and referral source, each stored beside its nullable id. BalanceDue
 * and Status are recomputed on every read from TotalAmount and AppliedAmount. Status also feeds
 * RptItemSaleDetail.DueDate, so changing its rules changes which sales get a due date.
 */
#region

using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    /// <summary>
    /// Composite of these summary rows; it adds nothing to RptComposite.
    /// </summary>
    [Serializable]
    public class RptItemSaleSummaryComposite : RptComposite<IRptItemSaleSummary>, IRptItemSaleSummaryComposite
    {
    }

    [Serializable]
    public class RptItemSaleSummary : IRptItemSaleSummary
    {
        #region IRptItemSaleSummary Members

        public int Id { get; set; }

        public int RecordId { get; set; }

        public string EventId { get; set; }

        /// <summary>
        /// Drives Status: only the Quote and Order cases skip the amount comparison.
        /// </summary>
        public SaleEventType EventType { get; set; }

        public DateTime DateOccurred { get; set; }

        public string CustomerPONo { get; set; }

        public DateTime? DatePromised { get; set; }

        /// <summary>
        /// Virtual so that RptItemSaleDetail can return its line's amount instead of this stored
        /// value.
        /// </summary>
        public virtual IAmount SaleAmount { get; set; }

        /// <summary>
        /// Read through Value by Status and by RptItemSaleDetail.DueDate, and in both currencies by
        /// BalanceDue.
        /// </summary>
        public IAmount TotalAmount { get; set; }

        public IAmount AppliedAmount { get; set; }

        /// <summary>
        /// Total minus applied, computed separately in local and foreign currency and each rounded
        /// to 2 places, for example 100.00 minus 40.005 gives 60.00 after banker's rounding. A
        /// missing amount counts as zero. The currency comes from TotalAmount only.
        /// </summary>
        public IAmount BalanceDue
        {
            get
            {
                decimal baseBalance = (TotalAmount == null ? decimal.Zero : TotalAmount.ValueInLocalCurrency) -
                                      (AppliedAmount == null ? decimal.Zero : AppliedAmount.ValueInLocalCurrency);
                decimal foreignBalance = (TotalAmount == null ? decimal.Zero : TotalAmount.Value) -
                                         (AppliedAmount == null ? decimal.Zero : AppliedAmount.Value);
                return new AmountValue(decimal.Round(baseBalance, 2),
                    decimal.Round(foreignBalance, 2),
                    TotalAmount == null ? (int?) null : TotalAmount.ForeignCurrencyId);
            }
        }

        public string ForeignCurrencyCode { get; set; }

        public decimal Quantity { get; set; }

        public IAmount Amount { get; set; }

        public decimal CostOfSale { get; set; }

        public int? CategoryId { get; set; }

        public IRptCategorySummary Category { get; set; }

        public int? SalePersonId { get; set; }

        public IRptCardSummary SalePerson { get; set; }

        public int? ItemId { get; set; }

        public IRptItemSummary Item { get; set; }

        public int? LocationId { get; set; }

        public IRptLocation Location { get; set; }

        public int? CustomerId { get; set; }

        public IRptCardSummary Customer { get; set; }

        public int? ShippingMethodId { get; set; }

        public IRptShippingMethod ShippingMethod { get; set; }

        public int? ReferralSourceId { get; set; }

        public IRptReferralSource ReferralSource { get; set; }

        public SaleReportType Type { get; set; }

        public SaleReportStatus Status
        {
            get
            {
                // Quotes and orders take their status from the event type alone, whatever has been
                // applied. Every other event type is classified by comparing amounts.
                switch (EventType)
                {
                    case SaleEventType.Quote:
                        return SaleReportStatus.Quote;
                    case SaleEventType.Order:
                        return SaleReportStatus.Order;
                    default:
                        // A missing total becomes MinValue, which reports OverAppliedApplication;
                        // a missing applied amount counts as zero, as in BalanceDue.
                        decimal total = TotalAmount == null ? decimal.MinValue : TotalAmount.Value;
                        decimal applied = AppliedAmount == null ? decimal.Zero : AppliedAmount.Value;

                        // Compares the Value figures, not ValueInLocalCurrency. A total of 100
                        // with 40 applied is outstanding, 100 with 100 is Invoice, and 100 with
                        // 120 is over-applied.
                        if (total > applied)
                        {
                            return SaleReportStatus.OutstandingApplication;
                        }

                        // Equal amounts report Invoice, so a zero total with nothing applied is
                        // also an Invoice.
                        return total < applied
                                   ? SaleReportStatus.OverAppliedApplication
                                   : SaleReportStatus.Invoice;
                }
            }
        }

        #endregion
    }
}
