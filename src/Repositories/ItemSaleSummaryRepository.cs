/*
 * Builds an item sales summary report: it reads sale lines from invoices and credit notes, orders
 * and quotes, adds customer, item and cost data to each line, and rolls the lines up into one row
 * per item and customer. The public entry opens one adapter and loads the card, item and
 * average-cost lookups once, then passes the same adapter, factory and lookups to each
 * per-document reader the status picks. Their lines are joined in one list, filtered line by line,
 * and grouped last, so totals are summed only from lines that passed the filter.
 */
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.DatabaseSpecific;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static partial class ItemSaleSummaryRepository
    {
        /// <summary>
        /// Entry point for the report; the adapter is disposed when the using block ends, so every
        /// reader runs and is materialised inside it.
        /// </summary>
        public static IEnumerable<IRptItemSaleSummary> GetItemSaleSummary(IAdapterContext context, DateTime fromDate, DateTime toDate, SaleReportStatus status, FilterProperties.RptItemSaleSummaryFilterProperties filterProperties)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // A null filter or null properties compare unequal to CustomerOnly, so the default
                // is to keep location as a grouping key.
                var includeLocationInGrouping = (filterProperties?.Properties?.ItemGroupBy != FilterProperties.RptItemSaleSummaryFilterProperties.ItemGroupBy.CustomerOnly);
                // The card and item lookups are built once here and shared by all three readers,
                // so a row's customer and item data do not depend on the document type it came
                // from.
                var cards = CardHelper.GetCardSummary(adapter, factory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = true,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = false
                });
                var items = ItemHelper.GetItemSummary(adapter, factory, null, new ItemHelper.ItemSummaryOptions
                {
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true
                });
                var overallAverageCost = ItemHelper.GetOverallAverageCost(adapter, factory);
                List<IRptItemSaleSummary> result = new List<IRptItemSaleSummary>();
                // Invoices and credit notes are read for All and for each invoice state; the tests
                // below add orders for All or Orders and quotes for All or Quotes. All therefore
                // yields lines from all three document types in one list.
                switch (status)
                {
                    case SaleReportStatus.All:
                    case SaleReportStatus.Invoices:
                    case SaleReportStatus.Open:
                    case SaleReportStatus.Closed:
                    case SaleReportStatus.PendingPayment:
                        var invoices = GetItemSaleSummaryInvoices(adapter, factory, fromDate, toDate, status, filterProperties, cards, items, overallAverageCost);
                        result.AddRange(invoices);
                        break;
                }
                if (status == SaleReportStatus.All || status == SaleReportStatus.Orders)
                {
                    var orders = GetItemSaleSummaryOrders(adapter, factory, fromDate, toDate, filterProperties, cards, items, overallAverageCost);
                    result.AddRange(orders);

                }
                if (status == SaleReportStatus.All || status == SaleReportStatus.Quotes)
                {
                    var quotes = GetItemSaleSummaryQuotes(adapter, factory, fromDate, toDate, filterProperties, cards, items, overallAverageCost);
                    result.AddRange(quotes);
                }
                // The filter sees single sale lines, not grouped totals, so a condition on an
                // amount is tested per line before any summing.
                result = (filterProperties != null) ?
                    result.Where(filterProperties.FilterExpression).ToList() :
                    result.ToList();

                // Lines from invoices, orders and quotes with the same keys merge into one output
                // row.
                return GroupDataBy(result, includeLocationInGrouping);
            }
        }

        /// <summary>
        /// The item lines of the sale invoices and credit notes of the range in the invoice states
        /// that the status keeps (all of them for All, Invoices and PendingPayment), each with the
        /// cost of sale that it posted.
        /// </summary>
        private static IEnumerable<IRptItemSaleSummary> GetItemSaleSummaryInvoices(IDataAccessAdapter adapter, QueryFactory factory, DateTime fromDate, DateTime toDate,
            SaleReportStatus status, FilterProperties.RptItemSaleSummaryFilterProperties filterProperties, IDictionary<int, IRptCardSummary> cards,
            IDictionary<int, IRptItemSummary> items, IDictionary<int, decimal> overallAverageCost)
        {
            // The unit costs are loaded once per call and looked up for each line by document and
            // item.
            var costsOfSale = SaleLines.GetUnitCostsOfSale(adapter, factory);
            // Each line read must carry an item id, since ItemId.Value is read for every line. The
            // status predicate narrows which invoice states are read.
            return SaleLines.Read(adapter, factory, SaleLines.Invoices(factory), fromDate, toDate, true, ItemSaleDetailRepository.GetSaleInvoiceStatusPredication(status))
                .Select(l => SaleLines.ToItemSale<RptItemSaleSummary>(l, cards, items, GetCostOfSale(costsOfSale, l.DocumentId, l.ItemId.Value, l.UnitCount)))
                .ToList();
        }

        /// <summary>
        /// The item lines of the sale orders of the range, costed at the items' average cost.
        /// </summary>
        private static IEnumerable<IRptItemSaleSummary> GetItemSaleSummaryOrders(IDataAccessAdapter adapter, QueryFactory factory, DateTime fromDate, DateTime toDate,
            FilterProperties.RptItemSaleSummaryFilterProperties filterProperties, IDictionary<int, IRptCardSummary> cards,
            IDictionary<int, IRptItemSummary> items, IDictionary<int, decimal> overallAverageCost)
        {
            // The cost is the average cost found for the item times the line's unit count; for
            // example an average of 2.50 and 4 units gives 10.00.
            return SaleLines.Read(adapter, factory, SaleLines.Orders(factory), fromDate, toDate, true)
                .Select(l => SaleLines.ToItemSale<RptItemSaleSummary>(l, cards, items, overallAverageCost.GetValueElseDefault(l.ItemId.Value) * l.UnitCount))
                .ToList();
        }

        /// <summary>
        /// The item lines of the sale quotes of the range, costed at the items' average cost.
        /// </summary>
        private static IEnumerable<IRptItemSaleSummary> GetItemSaleSummaryQuotes(IDataAccessAdapter adapter, QueryFactory factory, DateTime fromDate, DateTime toDate,
            FilterProperties.RptItemSaleSummaryFilterProperties filterProperties, IDictionary<int, IRptCardSummary> cards,
            IDictionary<int, IRptItemSummary> items, IDictionary<int, decimal> overallAverageCost)
        {
            // Costed the same way as orders: the item's average cost times the unit count.
            return SaleLines.Read(adapter, factory, SaleLines.Quotes(factory), fromDate, toDate, true)
                .Select(l => SaleLines.ToItemSale<RptItemSaleSummary>(l, cards, items, overallAverageCost.GetValueElseDefault(l.ItemId.Value) * l.UnitCount))
                .ToList();
        }

        /// <summary>
        /// Looks up a unit cost first by document id and then by item id, and multiplies it by the
        /// unit count. If either key is missing the result is zero, not an error. For example, with
        /// {7: {42: 3.25}}, event 7, item 42 and 2 units give 6.50, while item 43 gives 0.
        /// </summary>
        public static decimal GetCostOfSale(IDictionary<int, Dictionary<int, decimal>> costOfSaleDictionary, int eventId, int itemId, decimal unitcount)
        {
            return (costOfSaleDictionary.ContainsKey(eventId) && costOfSaleDictionary[eventId].ContainsKey(itemId)) ? unitcount * costOfSaleDictionary[eventId][itemId] : decimal.Zero;
        }

        /// <summary>
        /// Groups the given data by customer, location, and item
        /// </summary>
        /// <param name="saleSummaryData">data to group by</param>
        internal static IEnumerable<IRptItemSaleSummary> GroupDataBy(IEnumerable<IRptItemSaleSummary> saleSummaryData, bool includeLocationInGrouping)
        {
            // Applied, sale and total amounts, cost of sale and quantity are summed over the
            // group. Customer, item, location and date promised come from the first line in the
            // group's order, so the date promised of the other lines is dropped.
            if (includeLocationInGrouping)
            {
                // Two lines for the same item and customer at locations A and B stay as two rows
                // here.
                return saleSummaryData.GroupBy(m => new { m.ItemId, m.LocationId, m.CustomerId })
                .Select(grouping =>
                    new RptItemSaleSummary
                    {
                        AppliedAmount = new AmountValue(
                        grouping.Sum(g => g.AppliedAmount.Value)
                        ),
                        CustomerId = grouping.Key.CustomerId,
                        Customer = grouping.First().Customer,
                        CostOfSale = grouping.Sum(g => g.CostOfSale),
                        DatePromised = grouping.First().DatePromised,
                        ItemId = grouping.Key.ItemId,
                        Item = grouping.First().Item,
                        LocationId = grouping.Key.LocationId,
                        Location = grouping.First().Location,
                        SaleAmount = new AmountValue(
                            grouping.Sum(g => g.SaleAmount.Value)
                        ),
                        Quantity = grouping.Sum(g => g.Quantity),
                        TotalAmount = new AmountValue(grouping.Sum(g => g.TotalAmount.Value))
                    }).ToList();
            }
            else
            {
                // With customer-only grouping, the same two lines at A and B become one row with
                // summed quantity and amounts. Location is set to null because that row can span
                // several locations.
                return saleSummaryData.GroupBy(m => new { m.ItemId, m.CustomerId })
                .Select(grouping =>
                    new RptItemSaleSummary
                    {
                        AppliedAmount = new AmountValue(
                        grouping.Sum(g => g.AppliedAmount.Value)
                        ),
                        CustomerId = grouping.Key.CustomerId,
                        Customer = grouping.First().Customer,
                        CostOfSale = grouping.Sum(g => g.CostOfSale),
                        DatePromised = grouping.First().DatePromised,
                        ItemId = grouping.Key.ItemId,
                        Item = grouping.First().Item,
                        LocationId = null,
                        Location = null,
                        SaleAmount = new AmountValue(
                            grouping.Sum(g => g.SaleAmount.Value)
                        ),
                        Quantity = grouping.Sum(g => g.Quantity),
                        TotalAmount = new AmountValue(grouping.Sum(g => g.TotalAmount.Value))
                    }).ToList();
            }
        }
    }
}
