/*
 * Detailed sale report row that extends the item sale summary with freight, discount, tax,
 * currency, address and term data. DueDate combines the inherited Status with Term and
 * DateOccurred. SaleAmount prefers the attached line's amount, and BillingAddress prefers the
 * customer's card address stored under key 1.
 */
#region Using Directives

using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Repositories;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptItemSaleDetail : RptItemSaleSummary, IRptItemSaleDetail
    {
        private IRptAddresses _billingAddress;
        public string ShipToAddress { get; set; }

        /// <summary>
        /// Fully applied or over-applied sales get no due date; a missing total or applied amount
        /// gives none either (MinValue and MaxValue).
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                // Only calculate terms on outstanding apps.
                if ((Status != SaleReportStatus.Quote && Status != SaleReportStatus.Order) &&
                    ((TotalAmount == null ? decimal.MinValue : TotalAmount.Value) <= (AppliedAmount == null ? decimal.MaxValue : AppliedAmount.Value)))
                {
                    // Quotes and orders never take this exit, so even a fully paid quote still
                    // gets a due date from its term. An invoice with a total of 100 and 40 applied
                    // falls through to the term.
                    return null;
                }


                // Without a term there is no due date. Otherwise BusinessEventHelper.GetDueDate
                // applies the term's payment type and number of days to DateOccurred.
                return Term == null
                           ? (DateTime?) null
                           : BusinessEventHelper.GetDueDate(Term.PaymentType, Term.NumberOfDaysForBalanceDue,
                               DateOccurred);
            }
        }

        public decimal? Freight { get; set; }

        public decimal? DiscountAmount { get; set; }

        public IAmount FreightAmountValue { get; set; }

        public decimal? DiscountAmountForeign { get; set; }

        public string FreightTaxCode { get; set; }

        public decimal? FreightTaxAmount { get; set; }

        public IAmount FreightTaxAmountValue { get; set; }

        public string Memo { get; set; }

        public string Comment { get; set; }

        public IAmount Price { get; set; }

        public IAmount IncTaxTotal { get; set; }

        public IAmount IncTaxPrice { get; set; }

        /// <summary>
        /// The setter always writes the base value, but while Line is non-null the getter returns
        /// Line.Amount, so a set value shows only when no line is attached.
        /// </summary>
        public override IAmount SaleAmount { get { return Line != null ? Line.Amount : base.SaleAmount; } set { base.SaleAmount = value; } }

        public IRptItemSaleLine Line { get; set; }

        public IRptAddresses BillingAddress
        {
            get
            {
                if (Customer != null && Customer.CardAddresses != null)
                {
                    if (Customer.CardAddresses.ContainsKey(1))
                    {
                        // Overwrites the backing field on every read when the customer has an
                        // entry under key 1, so an assigned address is returned only when that
                        // entry is missing. Once copied, the address stays in the field even if
                        // the entry later goes away.
                        _billingAddress = Customer.CardAddresses[1];
                    }
                }

                return _billingAddress;
            }
            set { _billingAddress = value; }
        }

        public int? TermId { get; set; }

        public IRptTerm Term { get; set; }

        public IAmount CreditLimit { get; set; }

        public double VolumeDiscount { get; set; }

        public string TaxIdNumber { get; set; }

        public bool IsTaxInclusive { get; set; }

        public int? ForeignCurrencyId { get; set; }

        public string ForeignCurrencyCode { get; set; }

        public int? FreightTaxTransactionId { get; set; }

        public int? LineTaxTransactionId { get; set; }
    }
}
