using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// The queries of the sale and purchase documents' balances. A payment or settlement applies
    /// amounts to documents through its lines; each line names the document and carries the amount
    /// with that document's sign.
    /// </summary>
    internal static partial class SalesPurchasesHelper
    {
        /// <summary>
        /// The days of each ageing period: the first starts this many days before the as-of date,
        /// and each next one as many days earlier; the fourth holds everything older.
        /// </summary>
        internal const int AgeingPeriodDays = 30;

        /// <summary>
        /// A sale or purchase document with its balance at a date.
        /// </summary>
        internal class Document
        {
            public int Id { get; set; }
            public int CardId { get; set; }
            public string Identifier { get; set; }
            public DateTime Date { get; set; }
            public DateTime? DueDate { get; set; }
            public decimal BalanceDue { get; set; }
            public decimal BalanceDueForeign { get; set; }
            public int? ForeignCurrencyId { get; set; }
            public string ForeignCurrencyCode { get; set; }
        }

        /// <summary>
        /// The cards' documents of the given types dated up to asOfDate, each with its balance at
        /// that date: its total less what is applied and allocated, with the payments and
        /// settlements after the date added back.
        /// </summary>
        internal static List<Document> GetDocumentsAsOfDate(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate,
            IDictionary<int, Payments> futurePayment, IDictionary<int, Payments> futureSettle, params BusinessEventOfType[] eventTypes)
        {
            var query = factory.Create()
                .From(factory.BusinessEvent.LeftJoin(factory.Currency).On(BusinessEventFields.ForeignCurrencyId == CurrencyFields.RecordId))
                .Where(BusinessEventFields.Type.In(eventTypes) & BusinessEventFields.DateOccurred <= asOfDate & BusinessEventFields.CardId != null)
                .Select(BusinessEventFields.RecordId, BusinessEventFields.CardId, BusinessEventFields.Description, BusinessEventFields.DateOccurred,
                    BusinessEventFields.CachedAmount, BusinessEventFields.CachedTaxAmount, BusinessEventFields.AppliedAmount, BusinessEventFields.AllocatedAmount,
                    BusinessEventFields.CachedAmountForeign, BusinessEventFields.CachedTaxAmountForeign, BusinessEventFields.AppliedAmountForeign,
                    BusinessEventFields.AllocatedAmountForeign, BusinessEventFields.ForeignCurrencyId, CurrencyFields.Code,
                    BusinessEventFields.TermsPaymentType, BusinessEventFields.NumberOfDaysForBalanceDue)
                .WithProjector(f =>
                {
                    var balance = GetBalanceDue(f.Get<decimal>(4), f.Get<decimal>(5), f.Get<decimal>(6), f.Get<decimal>(7),
                        f.Get<decimal?>(8), f.Get<decimal?>(9), f.Get<decimal?>(10), f.Get<decimal?>(11), f.Get<int>(0), futurePayment, futureSettle, f.Get<int?>(12));
                    return new Document
                    {
                        Id = f.Get<int>(0),
                        CardId = f.Get<int>(1),
                        Identifier = f.Get<string>(2),
                        Date = f.Get<DateTime>(3),
                        DueDate = BusinessEventHelper.GetDueDate(f.Get<TermsPaymentType?>(14), f.Get<int>(15), f.Get<DateTime>(3)),
                        BalanceDue = balance.ValueInLocalCurrency,
                        BalanceDueForeign = ((BusinessLayer.Utilities.AmountValue)balance).ValueInForeignCurrency.GetValueOrDefault(),
                        ForeignCurrencyId = f.Get<int?>(12),
                        ForeignCurrencyCode = f.Get<string>(13)
                    };
                });
            return adapter.FetchQuery(query);
        }

        /// <summary>
        /// Keys "cardId|transaction type" to "date|event id|identifier" of each card's latest event,
        /// dated up to asOfDate, of the event types given for each transaction type.
        /// </summary>
        internal static Dictionary<string, string> GetLastTransactionInfo(IDataAccessAdapter adapter, QueryFactory factory, DateTime asOfDate,
            IDictionary<int, BusinessEventOfType[]> eventTypesByTransactionType)
        {
            return eventTypesByTransactionType.SelectMany(transactionType => adapter.FetchQuery(factory.Create()
                    .Where(BusinessEventFields.Type.In(transactionType.Value) & BusinessEventFields.DateOccurred <= asOfDate & BusinessEventFields.CardId != null)
                    .Select(BusinessEventFields.CardId, BusinessEventFields.DateOccurred, BusinessEventFields.RecordId, BusinessEventFields.Description)
                    .WithProjector(f => new LastTransaction
                    {
                        Id = f.Get<int>(0) + "|" + transactionType.Key,
                        LastDate = f.Get<DateTime>(1),
                        RecordId = f.Get<int>(2),
                        Data = f.Get<DateTime>(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "|" + f.Get<int>(2) + "|" + f.Get<string>(3)
                    })))
                .GroupBy(t => t.Id)
                .ToDictionary(g => g.Key, g => g.OrderBy(t => t.LastDate).ThenBy(t => t.RecordId).Last().Data);
        }

        private static IDictionary<int, Payments> GetEventTotalsBySaleEventId(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate, params BusinessEventOfType[] eventTypes)
        {
            return GetLineTotalsByAppliedEventId(adapter, factory, datePredicate, BusinessEventLineTypes.CustomerInvoiceCardAccount, eventTypes);
        }

        private static IDictionary<int, Payments> GetSettleSaleReturnByEventId(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate, BusinessEventOfType eventType)
        {
            return GetLineTotalsByAppliedEventId(adapter, factory, datePredicate, BusinessEventLineTypes.CustomerCreditNoteCardAccount, eventType);
        }

        private static IDictionary<int, Payments> GetEventTotalsByPurchaseEventId(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate, params BusinessEventOfType[] eventTypes)
        {
            return GetLineTotalsByAppliedEventId(adapter, factory, datePredicate, BusinessEventLineTypes.SupplierInvoiceCardAccount, eventTypes);
        }

        private static IDictionary<int, Payments> GetSettlePurchaseReturnByEventId(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate, BusinessEventOfType eventType)
        {
            return GetLineTotalsByAppliedEventId(adapter, factory, datePredicate, BusinessEventLineTypes.SupplierDebitNoteCardAccount, eventType);
        }

        /// <summary>
        /// Per document, the amounts that the lines of the given type apply to it from the events of
        /// the given types that the date predicate keeps. Invoice and bill lines and note lines are
        /// read apart, so a settlement of a note is counted once for each side.
        /// </summary>
        private static IDictionary<int, Payments> GetLineTotalsByAppliedEventId(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate,
            BusinessEventLineTypes lineType, params BusinessEventOfType[] eventTypes)
        {
            var query = factory.Create()
                .From(factory.BusinessEventLine.InnerJoin(factory.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId))
                .Where(new PredicateExpression(datePredicate)
                    .AddWithAnd(BusinessEventFields.Type.In(eventTypes))
                    .AddWithAnd(BusinessEventLineFields.Type == lineType)
                    .AddWithAnd(BusinessEventLineFields.AppliedEventId != null))
                .Select(BusinessEventLineFields.AppliedEventId, BusinessEventLineFields.Amount, BusinessEventLineFields.AmountForeign)
                .WithProjector(f => new Payments { Id = f.Get<int>(0), Total = f.Get<decimal>(1), TotalForeign = f.Get<decimal>(2) });
            return adapter.FetchQuery(query)
                .GroupBy(p => p.Id)
                .ToDictionary(g => g.Key, g => new Payments { Id = g.Key, Total = g.Sum(p => p.Total), TotalForeign = g.Sum(p => p.TotalForeign) });
        }
    }
}
