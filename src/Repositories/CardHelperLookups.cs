using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// The lookups of a card summary. Each reads the cards that cardIdQuery selects, or every card
    /// when it is null.
    /// </summary>
    internal static partial class CardHelper
    {
        /// <summary>
        /// One value in one slot (custom list or field index) of a card.
        /// </summary>
        private class CardSlotValue
        {
            public int CardId { get; set; }
            public int Index { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// A card with several tags gets them joined with ", ".
        /// </summary>
        public static Dictionary<int, string> GetCardTags(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> cardIdQuery)
        {
            var query = factory.Create()
                .Where(CreateCardIdPredicate(CardTagFields.CardId, cardIdQuery))
                .Select(CardTagFields.CardId, CardTagFields.Tag)
                .WithProjector(f => new CardSlotValue { CardId = f.Get<int>(0), Value = f.Get<string>(1) });

            return adapter.FetchQuery(query)
                .GroupBy(t => t.CardId, t => t.Value)
                .ToDictionary(g => g.Key, g => string.Join(", ", g));
        }

        /// <summary>
        /// Card id, then list index 0..2, to the value chosen in that card list.
        /// </summary>
        public static IDictionary<int, Dictionary<int, string>> GetCardCustomListValues(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> cardIdQuery)
        {
            var predicate = new PredicateExpression(CustomListFields.ListType == CustomListType.CardMaintenance);
            predicate.AddWithAnd(CreateCardIdPredicate(CardCustomListValueFields.CardId, cardIdQuery));

            var query = factory.Create()
                .From(factory.CardCustomListValue
                    .InnerJoin(factory.CustomListValue)
                    .On(CardCustomListValueFields.CustomListValueId == CustomListValueFields.RecordId)
                    .InnerJoin(factory.CustomList)
                    .On(CustomListValueFields.CustomListRecordId == CustomListFields.RecordId))
                .Where(predicate)
                .Select(CardCustomListValueFields.CardId, CustomListFields.ListIndex, CustomListValueFields.Value)
                .WithProjector(f => new CardSlotValue { CardId = f.Get<int>(0), Index = f.Get<int>(1), Value = f.Get<string>(2) });

            return BySlot(adapter.FetchQuery(query));
        }

        /// <summary>
        /// Card id, then field index 0..2, to the card's value of that custom field.
        /// </summary>
        public static IDictionary<int, Dictionary<int, string>> GetCardCustomFields(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> cardIdQuery)
        {
            var query = factory.Create()
                .Where(CreateCardIdPredicate(CardCustomFieldFields.CardId, cardIdQuery))
                .Select(CardCustomFieldFields.CardId, CardCustomFieldFields.FieldIndex, CardCustomFieldFields.Value)
                .WithProjector(f => new CardSlotValue { CardId = f.Get<int>(0), Index = f.Get<int>(1), Value = f.Get<string>(2) });

            return BySlot(adapter.FetchQuery(query));
        }

        /// <summary>
        /// Card id, then location number, to the address at that location.
        /// </summary>
        public static IDictionary<int, Dictionary<int, IRptAddresses>> GetCardAddresses(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> cardIdQuery)
        {
            var query = factory.Create()
                .Where(CreateCardIdPredicate(CardAddressFields.CardId, cardIdQuery))
                .Select(CardAddressFields.CardId,
                    CardAddressFields.Location,
                    CardAddressFields.Street,
                    CardAddressFields.City,
                    CardAddressFields.State,
                    CardAddressFields.PostalCode,
                    CardAddressFields.Country,
                    CardAddressFields.Phone1,
                    CardAddressFields.Phone2,
                    CardAddressFields.Phone3,
                    CardAddressFields.Fax,
                    CardAddressFields.Email,
                    CardAddressFields.WebAddress,
                    CardAddressFields.ContactName,
                    CardAddressFields.Salutation)
                .WithProjector(f => new
                {
                    CardId = f.Get<int>(0),
                    Location = f.Get<int>(1),
                    Address = new RptAddresses
                    {
                        Street = f.Get<string>(2),
                        City = f.Get<string>(3),
                        State = f.Get<string>(4),
                        PostalCode = f.Get<string>(5),
                        Country = f.Get<string>(6),
                        Phone1 = f.Get<string>(7),
                        Phone2 = f.Get<string>(8),
                        Phone3 = f.Get<string>(9),
                        Fax = f.Get<string>(10),
                        Email = f.Get<string>(11),
                        WebAddress = f.Get<string>(12),
                        ContactName = f.Get<string>(13),
                        Salutation = f.Get<string>(14)
                    }
                });

            return adapter.FetchQuery(query)
                .GroupBy(a => a.CardId)
                .ToDictionary(g => g.Key, g => g.ToDictionary(a => a.Location, a => (IRptAddresses)a.Address));
        }

        /// <summary>
        /// Per card, the totals with tax of its events of the given types that the date predicate
        /// keeps (a null predicate keeps all); credit notes and debit notes carry negative totals.
        /// </summary>
        private static IEnumerable<CardTotal> GetEventTotals(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate, params BusinessEventOfType[] eventTypes)
        {
            var query = factory.Create()
                .Where(new PredicateExpression(datePredicate)
                    .AddWithAnd(BusinessEventFields.Type.In(eventTypes))
                    .AddWithAnd(BusinessEventFields.CardId != null))
                .Select(BusinessEventFields.CardId, BusinessEventFields.CachedAmount, BusinessEventFields.CachedTaxAmount)
                .WithProjector(f => new CardTotal { Id = f.Get<int>(0), Total = f.Get<decimal>(1) + f.Get<decimal>(2) });
            return SumByCard(adapter.FetchQuery(query));
        }

        /// <summary>
        /// Per card, the amounts of the lines that lineFilter keeps of its events of the given type
        /// that the date predicate keeps. A cash event (a receipt or payment) takes the amounts it
        /// applies off the card's balance; a non-cash event's lines move amounts between the card's
        /// own documents and count with the sign they are stored with.
        /// </summary>
        private static IEnumerable<CardTotal> GetEventLineTotals(IDataAccessAdapter adapter, QueryFactory factory, IPredicate datePredicate, IPredicate lineFilter, BusinessEventOfType eventType, bool isCash)
        {
            var query = factory.Create()
                .From(factory.BusinessEventLine.InnerJoin(factory.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId))
                .Where(new PredicateExpression(datePredicate)
                    .AddWithAnd(lineFilter)
                    .AddWithAnd(BusinessEventFields.Type == eventType)
                    .AddWithAnd(BusinessEventFields.CardId != null))
                .Select(BusinessEventFields.CardId, BusinessEventLineFields.Amount)
                .WithProjector(f => new CardTotal { Id = f.Get<int>(0), Total = isCash ? -f.Get<decimal>(1) : f.Get<decimal>(1) });
            return SumByCard(adapter.FetchQuery(query));
        }

        private static IEnumerable<CardTotal> SumByCard(IEnumerable<CardTotal> totals)
        {
            return totals.GroupBy(t => t.Id).Select(g => new CardTotal { Id = g.Key, Total = g.Sum(t => t.Total) }).ToList();
        }

        private static IPredicate CreateCardIdPredicate(EntityField2 cardIdField, DynamicQuery<int> cardIdQuery)
        {
            return cardIdQuery == null ? null : cardIdField.In(cardIdQuery);
        }

        private static IDictionary<int, Dictionary<int, string>> BySlot(IEnumerable<CardSlotValue> values)
        {
            return values
                .GroupBy(v => v.CardId)
                .ToDictionary(g => g.Key, g => g.ToDictionary(v => v.Index, v => v.Value));
        }
    }
}
