using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Domain;
using VALNEVIK.Huxley.API.ValueObjects;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.BusinessLayer.ValueObjects;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.CollectionClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Accounts;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Queries;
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
                // no branch returns an empty list.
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
                    (status == SaleReportStatus.QuoteOnly))
                {
                    var quotes = GetItemSaleDetailQuotes(adapter, queryFactory, fromDate, toDate, cards, items, overallAverageCost);
                    results.AddRange(quotes);
                }

                return results.ToList();
            }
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
                    // This case matches only invoices whose rounded total is below applied minus
                    // allocated.
                    predFilter.AddWithAnd((BusinessEventFields.CachedAmount + BusinessEventFields.CachedTaxAmount).Round(2).LesserThan(BusinessEventFields.AppliedAmount - BusinessEventFields.AllocatedAmount));
                    break;
            }
            return predFilter;
        }
    }
}
