/*
 * Builds the customer sale detail report by reading the lines of sale invoices, quotes and orders
 * through one shared routine, each source limited to its own table of accepted document type
 * codes. GetCustomerSaleDetail fills the three static type tables, opens one adapter, and loads
 * the local currency and the card and item summaries once. It hands these to the per-source
 * readers, whose rows are appended as invoices, then quotes, then orders. Each line gets a status
 * and a due date worked out in memory from its cached, tax, applied and allocated amounts, using
 * the foreign columns when the document has a foreign currency, and the status filter is applied
 * after that.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using SD.LLBLGen.Pro.ORMSupportClasses;
    using SD.LLBLGen.Pro.QuerySpec;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
    using VALNEVIK.Huxley.Report.API.Entities;
    using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
    using VALNEVIK.Huxley.Report.Services.Entities;
    using VALNEVIK.Huxley.Report.Services.FilterProperties;
    using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Common;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Sales;

    /// <summary>
    /// Repository to generate data for Customer Sale Detail Reports.
    /// </summary>
    static partial class CustomerSaleDetailRepository
    {
        /// <summary>
        /// Maps each accepted document type code of the invoice source to the report type shown on
        /// its rows. The keys also form the DocumentType IN filter in GetSaleDetail, so a code
        /// missing here is neither read nor shown.
        /// </summary>
        static Dictionary<int, SaleReportType> _saleEventTypes;
        /// <summary>
        /// Plays the same role for the order source, and holds the same codes and report types as
        /// the quote table.
        /// </summary>
        static Dictionary<int, SaleReportType> _saleOrderTypes;
        static Dictionary<int, SaleReportType> _saleQuoteTypes;

        /// <summary>
        /// Refills all three type tables with new dictionaries on every call. The readers use the
        /// static fields directly, so this must run before SaleEvent, SaleQuote or SaleOrder.
        /// </summary>
        static void SetupSaleTypeAcceptable()
        {
            _saleEventTypes = new Dictionary<int, SaleReportType> { 
                {66, SaleReportType.InvoiceItems},
                {19, SaleReportType.InvoicePostedHours},
                {39, SaleReportType.InvoiceHours},
                {41, SaleReportType.CreditItems},
                {18, SaleReportType.CreditServices},
                {17, SaleReportType.InvoiceServices}
            };

            _saleOrderTypes = new Dictionary<int, SaleReportType> { 
                {8, SaleReportType.InvoicePostedHours},
                {11, SaleReportType.InvoiceHours},
                {12, SaleReportType.CreditItems},
                {7, SaleReportType.CreditServices},
                {5, SaleReportType.InvoiceServices}
            };

            _saleQuoteTypes = new Dictionary<int, SaleReportType> { 
                {8, SaleReportType.InvoicePostedHours},
                {11, SaleReportType.InvoiceHours},
                {12, SaleReportType.CreditItems},
                {7, SaleReportType.CreditServices},
                {5, SaleReportType.InvoiceServices}
            };
        }

        public static IEnumerable<IRptCustomerSaleDetail> GetCustomerSaleDetail(IAdapterContext context, DateTime fromDate,
            DateTime toDate, SaleReportStatus status, IList<int> salePersonList, IList<int> customerList)
        {
            // Runs first because the three reader calls below read the static type tables that it
            // fills.
            SetupSaleTypeAcceptable();

            // it is more efficient to query cards and items separately
            //  rather than LEFT JOIN to them from the main event
            //  -- because of the different types of items possible
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var queryFactory = new QueryFactory();
                // Every row of the report carries this one currency, including rows read from
                // foreign currency documents.
                var localCurrency = CompanySettingHelper.GetLocalCurrency(adapter, queryFactory);
                // Loaded once with a null filter argument and shared by all three sources.
                // GetSaleDetail indexes it by each line's card id, so every customer on a read
                // line needs an entry here or the lookup throws KeyNotFoundException.
                var cardSummaries = CardHelper.GetCardSummary(adapter, queryFactory, null, new CardHelper.CardSummaryOptions
                {
                    IncludeCardTag = true,
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                });
                // Indexed only for lines that have an item id; lines without one get a null Item.
                var itemSummaries = ItemHelper.GetItemSummary(adapter, queryFactory, null, new ItemHelper.ItemSummaryOptions
                {
                    IncludeCustomListValue = true,
                    IncludeCustomFieldValue = true
                });

                var results = new List<IRptCustomerSaleDetail>();
                // Rows come out grouped by source, invoices first, then quotes, then orders, each
                // group in the order GetSaleDetail returns it.
                results.AddRange(SaleEvent(adapter, queryFactory, fromDate, toDate, status, salePersonList, customerList, cardSummaries, itemSummaries, localCurrency));
                results.AddRange(SaleQuote(adapter, queryFactory, fromDate, toDate, status, salePersonList, customerList, cardSummaries, itemSummaries, localCurrency));
                results.AddRange(SaleOrder(adapter, queryFactory, fromDate, toDate, status, salePersonList, customerList, cardSummaries, itemSummaries, localCurrency));
                
                // Every reader has already materialised its rows with ToList, so the returned list
                // does not depend on the adapter that the using block disposes.
                return results.ToList();
            }
        }

        /// <summary>
        /// SaleEvent, SaleQuote and SaleOrder differ only in the line source and the static type
        /// table they pass to GetSaleDetail.
        /// </summary>
        private static IEnumerable<IRptCustomerSaleDetail> SaleEvent(IDataAccessAdapter adapter, QueryFactory queryFactory, DateTime fromDate, DateTime toDate,
            SaleReportStatus status, IList<int> salePersonList, IList<int> customerList, IDictionary<int, IRptCardSummary> cardSummaries,
            IDictionary<int, IRptItemSummary> itemSummaries, IRptCurrency localCurrency)
        {
            return GetSaleDetail(adapter, queryFactory, SaleLines.Invoices(queryFactory), _saleEventTypes, fromDate, toDate, status, salePersonList, customerList,
                cardSummaries, itemSummaries, localCurrency);
        }

        private static IEnumerable<IRptCustomerSaleDetail> SaleQuote(IDataAccessAdapter adapter, QueryFactory queryFactory, DateTime fromDate, DateTime toDate,
            SaleReportStatus status, IList<int> salePersonList, IList<int> customerList, IDictionary<int, IRptCardSummary> cardSummaries,
            IDictionary<int, IRptItemSummary> itemSummaries, IRptCurrency localCurrency)
        {
            return GetSaleDetail(adapter, queryFactory, SaleLines.Quotes(queryFactory), _saleQuoteTypes, fromDate, toDate, status, salePersonList, customerList,
                cardSummaries, itemSummaries, localCurrency);
        }

        private static IEnumerable<IRptCustomerSaleDetail> SaleOrder(IDataAccessAdapter adapter, QueryFactory queryFactory, DateTime fromDate, DateTime toDate,
            SaleReportStatus status, IList<int> salePersonList, IList<int> customerList, IDictionary<int, IRptCardSummary> cardSummaries,
            IDictionary<int, IRptItemSummary> itemSummaries, IRptCurrency localCurrency)
        {
            return GetSaleDetail(adapter, queryFactory, SaleLines.Orders(queryFactory), _saleOrderTypes, fromDate, toDate, status, salePersonList, customerList,
                cardSummaries, itemSummaries, localCurrency);
        }

        /// <summary>
        /// The lines of the source's documents in the range whose type is a key of types, of the
        /// salespeople and customers listed (all when a list is empty), whose state is the asked
        /// status (any with All).
        /// </summary>
        private static IEnumerable<IRptCustomerSaleDetail> GetSaleDetail(IDataAccessAdapter adapter, QueryFactory queryFactory, SaleLines.SaleSource source,
            Dictionary<int, SaleReportType> types, DateTime fromDate, DateTime toDate, SaleReportStatus status, IList<int> salePersonList, IList<int> customerList,
            IDictionary<int, IRptCardSummary> cardSummaries, IDictionary<int, IRptItemSummary> itemSummaries, IRptCurrency localCurrency)
        {
            // The IN filter on the table's keys means every read line's DocumentType is a key, so
            // the types[l.DocumentType] lookup below finds a report type for each row.
            var filter = new PredicateExpression(source.DocumentType.In(types.Keys))
                .AddWithAnd(source.SalesPersonId.BuildInPredicate(salePersonList))
                .AddWithAnd(source.CardId.BuildInPredicate(customerList));
            // TotalAmount adds the cached amount and cached tax, while Amount is the line's own
            // amount. A null TermsPaymentType becomes 0 through GetValueOrDefault before the due
            // date is worked out. The status filter runs in memory after mapping because the
            // status is computed here and is not a database column.
            return SaleLines.Read(adapter, queryFactory, source, fromDate, toDate, false, filter)
                .Select(l => new RptCustomerSaleDetail
                {
                    Id = l.DocumentId,
                    LineId = l.LineId,
                    EventType = l.EventType,
                    Type = types[l.DocumentType],
                    Status = GetSaleEventReportStatus(l.ForeignCurrencyId, l.CachedAmount, l.CachedTaxAmount, l.AppliedAmount, l.AllocatedAmount,
                        l.CachedAmountForeign, l.CachedTaxAmountForeign, l.AppliedAmountForeign, l.AllocatedAmountForeign),
                    DueDate = GetSaleEventDueDate(l.ForeignCurrencyId, l.CachedAmount, l.CachedTaxAmount, l.AppliedAmount, l.CachedAmountForeign,
                        l.CachedTaxAmountForeign, l.AppliedAmountForeign, l.TermsPaymentType.GetValueOrDefault(), l.NumberOfDaysForBalanceDue, l.DateOccurred),
                    DocumentNumber = l.Number,
                    DateOccurred = l.DateOccurred,
                    CustomerId = l.CardId,
                    Customer = cardSummaries[l.CardId],
                    SalesPersonId = l.SalesPersonId,
                    ItemId = l.ItemId,
                    Item = l.ItemId.HasValue ? itemSummaries[l.ItemId.Value] : null,
                    Description = l.Description,
                    Quantity = l.UnitCount,
                    Amount = l.Amount,
                    TotalAmount = l.CachedAmount + l.CachedTaxAmount,
                    AppliedAmount = l.AppliedAmount,
                    Currency = localCurrency
                })
                .Where(d => status == SaleReportStatus.All || d.Status == status)
                .ToList();
        }

        /// <summary>
        /// Compares the document total (cached amount plus tax) with the applied amount less the
        /// allocated amount. It uses the foreign columns when a foreign currency id is set and the
        /// local ones otherwise. A total above that net is Open, an equal one is Closed, and a
        /// lower one is PartCompleted. Example: a total of 110 with 50 applied and 0 allocated is
        /// Open; with 110 applied it is Closed; with 120 applied it is PartCompleted.
        /// </summary>
        private static SaleReportStatus GetSaleEventReportStatus(int? foreignCurrencyId, decimal cachedAmount, decimal cachedTaxAmount, decimal appliedAmount, decimal allocatedAmount,
            decimal cachedAmountForeign, decimal cachedTaxAmountForeign, decimal appliedAmountForeign, decimal allocatedAmountForeign)
        {
            // The local amounts play no part in this branch, which returns on every path.
            if (foreignCurrencyId != null)
            {
                if ((cachedAmountForeign + cachedTaxAmountForeign) > (appliedAmountForeign - allocatedAmountForeign))
                    return SaleReportStatus.Open;

                // Reached only when the total is not above the net applied amount, so this test
                // passes only on equality.
                if ((cachedAmountForeign + cachedTaxAmountForeign) >= (appliedAmountForeign - allocatedAmountForeign))
                    return SaleReportStatus.Closed;

                return SaleReportStatus.PartCompleted;
            }

            if ((cachedAmount + cachedTaxAmount) > (appliedAmount - allocatedAmount))
                return SaleReportStatus.Open;

            if ((cachedAmount + cachedTaxAmount) >= (appliedAmount - allocatedAmount))
                return SaleReportStatus.Closed;

            return SaleReportStatus.PartCompleted;
        }

        /// <summary>
        /// Gives a due date only while the document total (cached amount plus tax) exceeds the
        /// applied amount, in the foreign columns when a foreign currency id is set. Unlike the
        /// status, it ignores allocated amounts. Example: a total of 110 with 60 applied gets a
        /// date from the terms, day count and date occurred; with 110 applied it gets null.
        /// </summary>
        private static DateTime? GetSaleEventDueDate(int? foreignCurrencyId, decimal cachedAmount, decimal cachedTaxAmount, decimal appliedAmount,
            decimal cachedAmountForeign, decimal cachedTaxAmountForeign, decimal appliedAmountForeign, int paymentType, int numberOfDaysForBalanceDue, DateTime dateOccurred)
        {
            if (foreignCurrencyId != null)
            {
                if ((cachedAmountForeign + cachedTaxAmountForeign) > appliedAmountForeign)
                {
                    // paymentType is cast to a nullable terms type, so a missing terms type
                    // reaches GetDueDate as 0, not as null.
                    return BusinessEventHelper.GetDueDate(((TermsPaymentType?)paymentType), numberOfDaysForBalanceDue, dateOccurred);
                }
            }
            else
                if ((cachedAmount + cachedTaxAmount) > appliedAmount)
                {
                    return BusinessEventHelper.GetDueDate(((TermsPaymentType?)paymentType), numberOfDaysForBalanceDue, dateOccurred);
                }

            // Documents whose applied amount equals or exceeds their total get no due date.
            return null;
        }
    }
}
