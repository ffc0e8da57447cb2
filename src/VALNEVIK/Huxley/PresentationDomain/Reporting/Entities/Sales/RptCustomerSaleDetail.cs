/*
 * Holds one sale document line for one customer, typed by event, report type and status enums,
 * with the customer, item and currency as interface references.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales
{
    /// <summary>
    /// One line of a customer's sale invoice, order or quote, with the document's state.
    /// </summary>
    [Serializable]
    public class RptCustomerSaleDetail : IRptCustomerSaleDetail
    {
        /// <summary>
        /// Id and LineId are independent values, and the class keeps no rule between them.
        /// </summary>
        public int Id { get; set; }
        public int LineId { get; set; }
        public SaleEventType EventType { get; set; }
        public SaleReportType Type { get; set; }
        public SaleReportStatus Status { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DateOccurred { get; set; }
        public DateTime? DueDate { get; set; }
        public int CustomerId { get; set; }
        public IRptCardSummary Customer { get; set; }
        public int? SalesPersonId { get; set; }
        /// <summary>
        /// Nullable, so a line without an item reads null here; Item is set on its own, and nothing
        /// checks that it matches.
        /// </summary>
        public int? ItemId { get; set; }
        public IRptItemSummary Item { get; set; }
        public string Description { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Quantity, Amount, TotalAmount and AppliedAmount are stored as given, and none is
        /// computed from another.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal AppliedAmount { get; set; }
        public IRptCurrency Currency { get; set; }
    }
}
