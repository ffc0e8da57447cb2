/*
 * Read-only contract for one item line of a sale: the item, customer and location as nullable ids
 * with their summaries, plus the promised date, amounts, quantity and cost.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// One item line of a sale invoice, order or quote.
    /// </summary>
    public interface IRptItemSaleSummary
    {
        /// <summary>
        /// Each nullable id sits beside its summary object, so a line can lack an item, customer or
        /// location.
        /// </summary>
        int? ItemId { get; }
        IRptItemSummary Item { get; }
        int? CustomerId { get; }
        IRptCardSummary Customer { get; }
        int? LocationId { get; }
        IRptLocation Location { get; }
        DateTime? DatePromised { get; }
        /// <summary>
        /// Sale, total and applied amounts are three separate IAmount values.
        /// </summary>
        IAmount SaleAmount { get; }
        IAmount TotalAmount { get; }
        IAmount AppliedAmount { get; }
        /// <summary>
        /// Decimal, so fractional quantities can be held.
        /// </summary>
        decimal Quantity { get; }
        decimal CostOfSale { get; }
    }
}
