/*
 * Builds the list of card summaries for one card type using a single adapter. One card id query is
 * composed and passed to each CardHelper lookup, so that every read is limited to cards of that
 * type. The summaries then have their tags and custom list values merged in.
 */
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class CardLookupRepository
    {
        /// <summary>
        /// The summaries of the cards of one type, with their tags, custom list values, custom
        /// fields and addresses; a list read before the adapter is disposed.
        /// </summary>
        public static IList<IRptCardSummary> GetCardList(IAdapterContext context, CardType type)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // This query is composed once and reused as the card filter for each CardHelper
                // call below.
                var cardIdQuery = factory.Create()
                    .Where(CardFields.CardType == type)
                    .Select(CardFields.RecordId)
                    .WithProjector(f => f.Get<int>(0));

                // Custom field values and addresses come with the summaries through these options.
                // Tags and custom list values are fetched separately and merged afterwards.
                IList<IRptCardSummary> cards = CardHelper.GetCardSummary(adapter, factory, cardIdQuery, new CardHelper.CardSummaryOptions
                {
                    IncludeCustomFieldValue = true,
                    IncludeAddress = true
                }).Values.ToList();

                // Both merges read through the same open adapter, so they must finish inside the
                // using block.
                return cards
                    .FixupCardTypeIdentifiers(CardHelper.GetCardTags(adapter, factory, cardIdQuery))
                    .FixupCustomListValues(CardHelper.GetCardCustomListValues(adapter, factory, cardIdQuery));
            }
        }
    }
}
