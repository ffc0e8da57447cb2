using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class ItemSaleDetailRepository
    {
        /// <summary>
        /// Get item sale detail
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="fromDate">from date filter</param>
        /// <param name="toDate">to date filter</param>
        /// <param name="status">status filter</param>
        /// <returns>
        /// list of item sale detail
        /// </returns>
        public static IEnumerable<IRptItemSaleDetail> GetItemSaleDetail(IAdapterContext context, DateTime fromDate, DateTime toDate, SaleReportStatus status)
        {
            // The adapter is disposed when the method returns, and ToList builds the result before
            // that happens.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var queryFactory = new QueryFactory();
                // Card, item and average-cost lookups are loaded once and shared by the invoice,
                // order and quote queries, so each query reuses them.
                var cards = CardHelper.GetCardSummary(adapter, queryFactory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = true,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                });
                var items = ItemHelper.GetItemSummary(adapter, queryFactory, null, new ItemHelper.ItemSummaryOptions
                {
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true
                });
                var overallAverageCost = ItemHelper.GetOverallAverageCost(adapter, queryFactory, null);

                // Results are appended invoices first, then orders, then quotes. A status matching
                // no branch returns an empty list. InvoicePaidOrQuote takes paid invoices and quotes.
                var results = new List<IRptItemSaleDetail>();

                // Invoice
                if ((status == SaleReportStatus.All) ||
                    (status == SaleReportStatus.Invoice) ||
                    (status == SaleReportStatus.InvoiceNonPaid) ||
                    (status == SaleReportStatus.InvoicePaid) ||
                    (status == SaleReportStatus.InvoicePaidOrQuote))
                {
                    // The invoice query gets the status because paid and unpaid filtering applies
                    // only to invoices. Orders and quotes ignore it.
                    var invoices = GetItemSaleDetailInvoices(adapter, queryFactory, fromDate, toDate, status, cards, items, overallAverageCost);
                    results.AddRange(invoices);
                }
                // Order
                if ((status == SaleReportStatus.All) ||
                    (status == SaleReportStatus.OrderOnly))
                {
                    var orders = GetItemSaleDetailOrders(adapter, queryFactory, fromDate, toDate, cards, items, overallAverageCost);
                    results.AddRange(orders);
                }
                // Quote
                if ((status == SaleReportStatus.All) ||
                    (status == SaleReportStatus.QuoteOnly) ||
                    (status == SaleReportStatus.InvoicePaidOrQuote))
                {
                    var quotes = GetItemSaleDetailQuotes(adapter, queryFactory, fromDate, toDate, cards, items, overallAverageCost);
                    results.AddRange(quotes);
                }

                return results.ToList();
            }
        }

        /// <summary>
        /// The item lines of the sale invoices and credit notes of the range that the status keeps,
        /// each with the cost of sale that it posted.
        /// </summary>
        private static IEnumerable<IRptItemSaleDetail> GetItemSaleDetailInvoices(IDataAccessAdapter adapter, QueryFactory queryFactory, DateTime fromDate, DateTime toDate,
            SaleReportStatus status, IDictionary<int, IRptCardSummary> cards, IDictionary<int, IRptItemSummary> items, IDictionary<int, decimal> overallAverageCost)
        {
            var costsOfSale = SaleLines.GetUnitCostsOfSale(adapter, queryFactory);
            return SaleLines.Read(adapter, queryFactory, SaleLines.Invoices(queryFactory), fromDate, toDate, true, GetSaleInvoiceStatusPredication(status))
                .Select(l => ToItemSaleDetail(l, cards, items, GetCostOfSale(costsOfSale, l.DocumentId, l.ItemId.Value, l.UnitCount)))
                .ToList();
        }

        /// <summary>
        /// The item lines of the sale orders of the range, costed at the items' average cost.
        /// </summary>
        private static IEnumerable<IRptItemSaleDetail> GetItemSaleDetailOrders(IDataAccessAdapter adapter, QueryFactory queryFactory, DateTime fromDate, DateTime toDate,
            IDictionary<int, IRptCardSummary> cards, IDictionary<int, IRptItemSummary> items, IDictionary<int, decimal> overallAverageCost)
        {
            return SaleLines.Read(adapter, queryFactory, SaleLines.Orders(queryFactory), fromDate, toDate, true)
                .Select(l => ToItemSaleDetail(l, cards, items, overallAverageCost.GetValueElseDefault(l.ItemId.Value) * l.UnitCount))
                .ToList();
        }

        /// <summary>
        /// The item lines of the sale quotes of the range, costed at the items' average cost.
        /// </summary>
        private static IEnumerable<IRptItemSaleDetail> GetItemSaleDetailQuotes(IDataAccessAdapter adapter, QueryFactory queryFactory, DateTime fromDate, DateTime toDate,
            IDictionary<int, IRptCardSummary> cards, IDictionary<int, IRptItemSummary> items, IDictionary<int, decimal> overallAverageCost)
        {
            return SaleLines.Read(adapter, queryFactory, SaleLines.Quotes(queryFactory), fromDate, toDate, true)
                .Select(l => ToItemSaleDetail(l, cards, items, overallAverageCost.GetValueElseDefault(l.ItemId.Value) * l.UnitCount))
                .ToList();
        }

        private static IRptItemSaleDetail ToItemSaleDetail(SaleLines.SaleLine line, IDictionary<int, IRptCardSummary> cards, IDictionary<int, IRptItemSummary> items, decimal costOfSale)
        {
            var detail = SaleLines.ToItemSale<RptItemSaleDetail>(line, cards, items, costOfSale);
            detail.Line = new RptItemSaleLine
            {
                ItemId = line.ItemId,
                Item = detail.Item,
                UnitCount = line.UnitCount,
                Amount = new AmountValue(line.Amount),
                Description = line.Description
            };
            detail.Term = new RptTerm { PaymentType = (TermsPaymentType)line.TermsPaymentType.GetValueOrDefault(), NumberOfDaysForBalanceDue = line.NumberOfDaysForBalanceDue };
            detail.ForeignCurrencyId = line.ForeignCurrencyId;
            return detail;
        }

        /// <summary>
        /// Calculate item last cost value from item attributes
        /// </summary>
        /// <param name="isInventoriedItem">boolean value indicates if item is inventoried</param>
        /// <param name="isPurchasedItem">boolean value indicates if item is purchased item</param>
        /// <param name="isSoldItem">boolean value indicates if item is sold item</param>
        /// <param name="lastPurchasedPrice">decimal from last purchase price</param>
        /// <param name="numberItemsPerBuyingUnit">double value from number item per buying unit</param>
        /// <param name="lastPrice">decimal value of last price</param>
        /// <returns>last item cost from item row - calculated from item attributes</returns>
        private static decimal CalculateItemLastCost(bool isInventoriedItem, bool isPurchasedItem, bool isSoldItem, decimal lastPurchasedPrice, double numberItemsPerBuyingUnit, decimal lastPrice)
        {
            // Divides the last purchase price by the units per buying unit to get a per-item cost,
            // rounded to 4 places with midpoints away from zero. For example, 12.50 over 4 units
            // gives 3.125 and 12.34 over 3 gives 4.1133. A zero units value throws
            // DivideByZeroException after the cast to decimal.
            if (isPurchasedItem && isInventoriedItem && isSoldItem)
                return Math.Round(lastPurchasedPrice / (decimal)numberItemsPerBuyingUnit, 4, MidpointRounding.AwayFromZero);

            // An inventoried, sold item that is not purchased keeps the last purchase price as it
            // is, with no per-unit division.
            if (isInventoriedItem && isSoldItem)
                return Math.Round(lastPurchasedPrice, 4, MidpointRounding.AwayFromZero);

            // Non-inventoried items are checked only after both inventoried branches, so they
            // always cost zero whatever their prices.
            if (!isInventoriedItem) // Non Inventory items
                return decimal.Zero;
            // Any other inventoried item that is not sold falls back to the last price.
            return Math.Round(lastPrice, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Gets the cost of sale.
        /// </summary>
        /// <param name="costOfSaleDictionary">The cost of sale dictionary.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="unitcount">The unit count.</param>
        public static decimal GetCostOfSale(IDictionary<int, Dictionary<int, decimal>> costOfSaleDictionary, int eventId, int itemId, decimal unitcount)
        {
            // A missing event or item key gives zero rather than throwing. The stored value is a
            // cost per unit, so a 2.5 cost over 4 units gives 10.
            return (costOfSaleDictionary.ContainsKey(eventId) && costOfSaleDictionary[eventId].ContainsKey(itemId))
                ? (costOfSaleDictionary[eventId][itemId] * unitcount)
                : decimal.Zero;
        }

        /// <summary>
        /// Get status filter for sale invoice
        /// </summary>
        /// <param name="status">status filter</param>
        /// <returns>
        /// predicate expression
        /// </returns>
        public static PredicateExpression GetSaleInvoiceStatusPredication(SaleReportStatus status)
        {
            var predFilter = new PredicateExpression();

            // Any other status, including All and Invoice, leaves the expression empty and adds no
            // payment filter.
            switch (status)
            {
                case SaleReportStatus.InvoiceNonPaid:
                    // Unpaid means the total, amount plus tax rounded to 2 places, is still
                    // greater than applied minus allocated.
                    predFilter.AddWithAnd((BusinessEventFields.CachedAmount + BusinessEventFields.CachedTaxAmount).Round(2).GreaterThan(BusinessEventFields.AppliedAmount - BusinessEventFields.AllocatedAmount));
                    break;
                case SaleReportStatus.InvoicePaid:
                    // Paid means the rounded total exactly equals applied minus allocated, so any
                    // overpayment falls outside this case.
                    predFilter.AddWithAnd((BusinessEventFields.CachedAmount + BusinessEventFields.CachedTaxAmount).Round(2).Equal(BusinessEventFields.AppliedAmount - BusinessEventFields.AllocatedAmount));
                    break;
                case SaleReportStatus.InvoicePaidOrQuote:
                    // Paid invoices: the rounded total is not above applied minus allocated, so
                    // over-applied invoices count as paid too. The quotes are added by the caller.
                    predFilter.AddWithAnd((BusinessEventFields.CachedAmount + BusinessEventFields.CachedTaxAmount).Round(2).LesserEqual(BusinessEventFields.AppliedAmount - BusinessEventFields.AllocatedAmount));
                    break;
            }
            return predFilter;
        }
    }
}
