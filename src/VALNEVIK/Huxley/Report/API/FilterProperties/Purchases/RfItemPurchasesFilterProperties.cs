/*
 * Settable filter for an item purchases report: item ids, purchase status, custom list values, and
 * from/to pairs over occurrence date, event id, amount, promised date and supplier invoice number.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    /// <summary>
    /// The purchase lines that an item purchases report takes: a null bound, an empty text or an
    /// empty list asks nothing.
    /// </summary>
    public class RfItemPurchasesFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemIds { get; set; }
        public PurchaseReportStatus Status { get; set; }
        /// <summary>
        /// The only member that starts non-null, as an empty group, so its fields can be set
        /// directly.
        /// </summary>
        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
        public DateTime? DateOccurredFrom { get; set; }
        public DateTime? DateOccurredTo { get; set; }
        public string EventIdFrom { get; set; }
        public string EventIdTo { get; set; }
        public decimal? PurchaseAmountFrom { get; set; }
        public decimal? PurchaseAmountTo { get; set; }
        public DateTime? PromisedDateFrom { get; set; }
        public DateTime? PromisedDateTo { get; set; }
        public string ItemSupplierInvoiceNumberFrom { get; set; }
        public string ItemSupplierInvoiceNumberTo { get; set; }
        /// <summary>
        /// The category and shipping method id lists stay null until a caller sets them.
        /// </summary>
        public IEnumerable<int> CategoryIds { get; set; }
        public IEnumerable<int> ShippingMethodIds { get; set; }
    }
}
