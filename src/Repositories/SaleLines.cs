/*
 * Three factories describe the sale sources: invoices with credit notes, orders, and quotes. Each
 * gives the same shape: a join of document to lines, the fields used for filtering, and a 25-field
 * array in SaleLine's member order. Read runs one query against any source. It keeps a date range,
 * optionally keeps only item lines, reads each row by position into a SaleLine and sorts the rows
 * in memory. ToItemSale turns one read line into a report row, using card and item summaries keyed
 * by id. GetUnitCostsOfSale supplies unit costs keyed by event id and then by item id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.BusinessLayer.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// Reads the lines of the sale invoices and credit notes, the sale orders and the sale quotes,
    /// each with its document, for the sale reports.
    /// </summary>
    internal static class SaleLines
    {
        /// <summary>
        /// Fields[0] to Fields[18] are the document's and the line's fields start at index 19,
        /// where Read's projector reads LineId.
        /// </summary>
        internal const int DocumentFieldCount = 19;

        /// <summary>
        /// One line of a sale document, with the document's fields.
        /// </summary>
        internal class SaleLine
        {
            /// <summary>
            /// Read does not take this from the database; it copies it from the source, so invoices
            /// and credit notes both carry Invoice.
            /// </summary>
            public SaleEventType EventType { get; set; }
            public int DocumentId { get; set; }
            public int DocumentType { get; set; }
            public int CardId { get; set; }
            public int? SalesPersonId { get; set; }
            public DateTime DateOccurred { get; set; }
            /// <summary>
            /// Filled from the document's Description field.
            /// </summary>
            public string Number { get; set; }
            /// <summary>
            /// Filled from the document's ReferenceForCard field.
            /// </summary>
            public string CustomerPONo { get; set; }
            public DateTime? PromisedDate { get; set; }
            /// <summary>
            /// ToItemSale adds CachedTaxAmount to this to get the document total.
            /// </summary>
            public decimal CachedAmount { get; set; }
            public decimal CachedTaxAmount { get; set; }
            /// <summary>
            /// ToItemSale subtracts AllocatedAmount from this for the amount applied.
            /// </summary>
            public decimal AppliedAmount { get; set; }
            public decimal AllocatedAmount { get; set; }
            /// <summary>
            /// Null for a local-currency document. It is passed on to each AmountValue that
            /// ToItemSale builds.
            /// </summary>
            public int? ForeignCurrencyId { get; set; }
            public decimal CachedAmountForeign { get; set; }
            public decimal CachedTaxAmountForeign { get; set; }
            public decimal AppliedAmountForeign { get; set; }
            public decimal AllocatedAmountForeign { get; set; }
            public int? TermsPaymentType { get; set; }
            public int NumberOfDaysForBalanceDue { get; set; }
            public int LineId { get; set; }
            /// <summary>
            /// Null for a line without an item. Read's itemLinesOnly drops those lines, and
            /// ToItemSale needs a value here.
            /// </summary>
            public int? ItemId { get; set; }
            public decimal UnitCount { get; set; }
            public decimal Amount { get; set; }
            public string Description { get; set; }
            public int? LocationId { get; set; }
        }

        /// <summary>
        /// A kind of sale document: its lines joined to it, and the fields that filter and read it.
        /// </summary>
        internal class SaleSource
        {
            /// <summary>
            /// Stamped on every SaleLine that Read builds from this source.
            /// </summary>
            public SaleEventType EventType { get; set; }
            public IJoinOperand Documents { get; set; }
            /// <summary>
            /// Read's FROM clause. It is an inner join, so a document with no lines yields no rows.
            /// </summary>
            public IJoinOperand Lines { get; set; }
            public EntityField2 Uid { get; set; }
            /// <summary>
            /// Only Invoices sets this, to keep customer invoices and credit notes among all
            /// business events. Orders and quotes come from their own tables and leave it unset.
            /// </summary>
            public IPredicate Filter { get; set; }
            public EntityField2 DocumentType { get; set; }
            public EntityField2 CardId { get; set; }
            public EntityField2 SalesPersonId { get; set; }
            /// <summary>
            /// Read compares this with its date range.
            /// </summary>
            public EntityField2 DateOccurred { get; set; }
            /// <summary>
            /// Read tests this for null when itemLinesOnly is set.
            /// </summary>
            public EntityField2 ItemId { get; set; }

            /// <summary>
            /// The fields in the order of the members of SaleLine from DocumentId on: the document's
            /// are the first DocumentFieldCount.
            /// </summary>
            public EntityField2[] Fields { get; set; }
        }

        /// <summary>
        /// Business events hold many document types, so Filter keeps customer invoices and credit
        /// notes only. Lines join on BusinessEventId.
        /// </summary>
        public static SaleSource Invoices(QueryFactory factory)
        {
            // The 25 fields follow SaleLine's order. Description fills Number and ReferenceForCard
            // fills CustomerPONo. A new field must go at the same index in all three sources and
            // in Read's projector.
            return new SaleSource
            {
                EventType = SaleEventType.Invoice,
                Documents = factory.BusinessEvent,
                Uid = BusinessEventFields.Uid,
                Lines = factory.BusinessEvent.InnerJoin(factory.BusinessEventLine).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId),
                Filter = BusinessEventFields.Type.In(new[] { BusinessEventOfType.CustomerInvoice, BusinessEventOfType.CustomerCreditNote }),
                DocumentType = BusinessEventFields.DocumentType,
                CardId = BusinessEventFields.CardId,
                SalesPersonId = BusinessEventFields.SalesPersonId,
                DateOccurred = BusinessEventFields.DateOccurred,
                ItemId = BusinessEventLineFields.ItemId,
                Fields = new[]
                {
                    BusinessEventFields.RecordId, BusinessEventFields.DocumentType, BusinessEventFields.CardId, BusinessEventFields.SalesPersonId,
                    BusinessEventFields.DateOccurred, BusinessEventFields.Description, BusinessEventFields.ReferenceForCard, BusinessEventFields.PromisedDate,
                    BusinessEventFields.CachedAmount, BusinessEventFields.CachedTaxAmount, BusinessEventFields.AppliedAmount, BusinessEventFields.AllocatedAmount,
                    BusinessEventFields.ForeignCurrencyId, BusinessEventFields.CachedAmountForeign, BusinessEventFields.CachedTaxAmountForeign,
                    BusinessEventFields.AppliedAmountForeign, BusinessEventFields.AllocatedAmountForeign, BusinessEventFields.TermsPaymentType,
                    BusinessEventFields.NumberOfDaysForBalanceDue, BusinessEventLineFields.RecordId, BusinessEventLineFields.ItemId,
                    BusinessEventLineFields.UnitCount, BusinessEventLineFields.Amount, BusinessEventLineFields.Description, BusinessEventLineFields.LocationId
                }
            };
        }

        /// <summary>
        /// Same shape as Invoices, read from the sale order tables. Lines join on SaleOrderId, and
        /// no type filter is set.
        /// </summary>
        public static SaleSource Orders(QueryFactory factory)
        {
            return new SaleSource
            {
                EventType = SaleEventType.Order,
                Documents = factory.SaleOrder,
                Uid = SaleOrderFields.Uid,
                Lines = factory.SaleOrder.InnerJoin(factory.SaleOrderLine).On(SaleOrderLineFields.SaleOrderId == SaleOrderFields.RecordId),
                DocumentType = SaleOrderFields.DocumentType,
                CardId = SaleOrderFields.CardId,
                SalesPersonId = SaleOrderFields.SalesPersonId,
                DateOccurred = SaleOrderFields.DateOccurred,
                ItemId = SaleOrderLineFields.ItemId,
                Fields = new[]
                {
                    SaleOrderFields.RecordId, SaleOrderFields.DocumentType, SaleOrderFields.CardId, SaleOrderFields.SalesPersonId,
                    SaleOrderFields.DateOccurred, SaleOrderFields.Description, SaleOrderFields.ReferenceForCard, SaleOrderFields.PromisedDate,
                    SaleOrderFields.CachedAmount, SaleOrderFields.CachedTaxAmount, SaleOrderFields.AppliedAmount, SaleOrderFields.AllocatedAmount,
                    SaleOrderFields.ForeignCurrencyId, SaleOrderFields.CachedAmountForeign, SaleOrderFields.CachedTaxAmountForeign,
                    SaleOrderFields.AppliedAmountForeign, SaleOrderFields.AllocatedAmountForeign, SaleOrderFields.TermsPaymentType,
                    SaleOrderFields.NumberOfDaysForBalanceDue, SaleOrderLineFields.RecordId, SaleOrderLineFields.ItemId,
                    SaleOrderLineFields.UnitCount, SaleOrderLineFields.Amount, SaleOrderLineFields.Description, SaleOrderLineFields.LocationId
                }
            };
        }

        /// <summary>
        /// Same shape as Orders, read from the sale quote tables, with lines joined on SaleQuoteId.
        /// </summary>
        public static SaleSource Quotes(QueryFactory factory)
        {
            return new SaleSource
            {
                EventType = SaleEventType.Quote,
                Documents = factory.SaleQuote,
                Uid = SaleQuoteFields.Uid,
                Lines = factory.SaleQuote.InnerJoin(factory.SaleQuoteLine).On(SaleQuoteLineFields.SaleQuoteId == SaleQuoteFields.RecordId),
                DocumentType = SaleQuoteFields.DocumentType,
                CardId = SaleQuoteFields.CardId,
                SalesPersonId = SaleQuoteFields.SalesPersonId,
                DateOccurred = SaleQuoteFields.DateOccurred,
                ItemId = SaleQuoteLineFields.ItemId,
                Fields = new[]
                {
                    SaleQuoteFields.RecordId, SaleQuoteFields.DocumentType, SaleQuoteFields.CardId, SaleQuoteFields.SalesPersonId,
                    SaleQuoteFields.DateOccurred, SaleQuoteFields.Description, SaleQuoteFields.ReferenceForCard, SaleQuoteFields.PromisedDate,
                    SaleQuoteFields.CachedAmount, SaleQuoteFields.CachedTaxAmount, SaleQuoteFields.AppliedAmount, SaleQuoteFields.AllocatedAmount,
                    SaleQuoteFields.ForeignCurrencyId, SaleQuoteFields.CachedAmountForeign, SaleQuoteFields.CachedTaxAmountForeign,
                    SaleQuoteFields.AppliedAmountForeign, SaleQuoteFields.AllocatedAmountForeign, SaleQuoteFields.TermsPaymentType,
                    SaleQuoteFields.NumberOfDaysForBalanceDue, SaleQuoteLineFields.RecordId, SaleQuoteLineFields.ItemId,
                    SaleQuoteLineFields.UnitCount, SaleQuoteLineFields.Amount, SaleQuoteLineFields.Description, SaleQuoteLineFields.LocationId
                }
            };
        }

        /// <summary>
        /// The source's lines of documents dated from fromDate to the end of toDate that the filter
        /// keeps; itemLinesOnly leaves out the lines without an item.
        /// </summary>
        public static List<SaleLine> Read(IDataAccessAdapter adapter, QueryFactory factory, SaleSource source, DateTime fromDate, DateTime toDate,
            bool itemLinesOnly, IPredicate filter = null)
        {
            // The range runs from midnight of fromDate up to, but not including, midnight after
            // toDate, so any time on toDate is kept. For example, fromDate at 10:30 on day 1
            // starts at 00:00 on day 1, and toDate at 14:00 on day 5 ends before 00:00 on day 6.
            // The projector reads columns by position in source.Fields order. SalesPersonId,
            // PromisedDate, ForeignCurrencyId, TermsPaymentType, ItemId and LocationId are read as
            // nullable.
            var query = factory.Create()
                .From(source.Lines)
                .Where(new PredicateExpression(source.Filter)
                    .AddWithAnd(source.DateOccurred >= fromDate.Date)
                    .AddWithAnd(source.DateOccurred < toDate.Date.AddDays(1))
                    .AddWithAnd(itemLinesOnly ? source.ItemId != null : null)
                    .AddWithAnd(filter))
                .Select(source.Fields)
                .WithProjector(f => new SaleLine
                {
                    EventType = source.EventType,
                    DocumentId = f.Get<int>(0),
                    DocumentType = f.Get<int>(1),
                    CardId = f.Get<int>(2),
                    SalesPersonId = f.Get<int?>(3),
                    DateOccurred = f.Get<DateTime>(4),
                    Number = f.Get<string>(5),
                    CustomerPONo = f.Get<string>(6),
                    PromisedDate = f.Get<DateTime?>(7),
                    CachedAmount = f.Get<decimal>(8),
                    CachedTaxAmount = f.Get<decimal>(9),
                    AppliedAmount = f.Get<decimal>(10),
                    AllocatedAmount = f.Get<decimal>(11),
                    ForeignCurrencyId = f.Get<int?>(12),
                    CachedAmountForeign = f.Get<decimal>(13),
                    CachedTaxAmountForeign = f.Get<decimal>(14),
                    AppliedAmountForeign = f.Get<decimal>(15),
                    AllocatedAmountForeign = f.Get<decimal>(16),
                    TermsPaymentType = f.Get<int?>(17),
                    NumberOfDaysForBalanceDue = f.Get<int>(18),
                    LineId = f.Get<int>(19),
                    ItemId = f.Get<int?>(20),
                    UnitCount = f.Get<decimal>(21),
                    Amount = f.Get<decimal>(22),
                    Description = f.Get<string>(23),
                    LocationId = f.Get<int?>(24)
                });
            // The sort runs in memory after the fetch: by date, then document id, then line id.
            // This keeps each document's lines together in line id order, and documents on the
            // same date follow each other by id.
            return adapter.FetchQuery(query).OrderBy(l => l.DateOccurred).ThenBy(l => l.DocumentId).ThenBy(l => l.LineId).ToList();
        }

        /// <summary>
        /// An item sale row of the line: the document's total and what is applied to it (less what is
        /// allocated), the line's amount, quantity and cost of sale, with the customer and item.
        /// </summary>
        public static TRow ToItemSale<TRow>(SaleLine line, IDictionary<int, IRptCardSummary> cards, IDictionary<int, IRptItemSummary> items, decimal costOfSale)
            where TRow : RptItemSaleSummary, new()
        {
            // The total is the amount plus tax in each currency; for example, 100 and 10 give 110.
            // The applied amount is applied less allocated; for example, 110 and 20 give 90.
            // SaleAmount and Amount both take the line's amount. The line must have an item, and
            // both dictionaries must hold its item and card, or the .Value access or the indexers
            // throw.
            return new TRow
            {
                Id = line.LineId,
                RecordId = line.DocumentId,
                EventId = line.Number,
                EventType = line.EventType,
                DateOccurred = line.DateOccurred,
                CustomerPONo = line.CustomerPONo,
                DatePromised = line.PromisedDate,
                TotalAmount = new AmountValue(line.CachedAmount + line.CachedTaxAmount, line.CachedAmountForeign + line.CachedTaxAmountForeign, line.ForeignCurrencyId),
                AppliedAmount = new AmountValue(line.AppliedAmount - line.AllocatedAmount, line.AppliedAmountForeign - line.AllocatedAmountForeign, line.ForeignCurrencyId),
                SaleAmount = new AmountValue(line.Amount),
                Amount = new AmountValue(line.Amount),
                Quantity = line.UnitCount,
                CostOfSale = costOfSale,
                SalePersonId = line.SalesPersonId,
                ItemId = line.ItemId,
                Item = items[line.ItemId.Value],
                LocationId = line.LocationId,
                CustomerId = line.CardId,
                Customer = cards[line.CardId]
            };
        }

        /// <summary>
        /// The unit cost of sale that each invoice line posted, by invoice and item.
        /// </summary>
        public static IDictionary<int, Dictionary<int, decimal>> GetUnitCostsOfSale(IDataAccessAdapter adapter, QueryFactory factory)
        {
            // Reads every business event line that has both an item and a unit cost. The query
            // sets no condition on event type or date.
            var query = factory.Create()
                .Where(BusinessEventLineFields.ItemId != null & BusinessEventLineFields.UnitCost != null)
                .Select(BusinessEventLineFields.BusinessEventId, BusinessEventLineFields.ItemId, BusinessEventLineFields.UnitCost)
                .WithProjector(f => new { EventId = f.Get<int>(0), ItemId = f.Get<int>(1), UnitCost = f.Get<decimal>(2) });
            // Rows are grouped by event, then by item. When one event has several lines for the
            // same item, First keeps the first row as fetched, since the query sets no order.
            return adapter.FetchQuery(query)
                .GroupBy(c => c.EventId)
                .ToDictionary(g => g.Key, g => g.GroupBy(c => c.ItemId).ToDictionary(i => i.Key, i => i.First().UnitCost));
        }
    }
}
