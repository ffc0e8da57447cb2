/*
 * Fill in card summary fields in place from lookups keyed by card id and return the same list, so
 * calls can be chained after a fetch. Cards without an entry in a lookup keep the values they
 * already had.
 */
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Cards;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Entities;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Cards;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    static class CardSummaryExtensions
    {
        public static IList<IRptCardSummary> FixupCardTypeIdentifiers(this IList<IRptCardSummary> result, Dictionary<int, string> cardTags)
        {
            // Only cards with a tag entry are touched, and each of those must be an
            // RptCardSummary, since the cast throws InvalidCastException for any other
            // IRptCardSummary.
            foreach (var card in result.Where(a => cardTags.ContainsKey(a.Id)))
            {
                ((RptCardSummary)card).Identifier = cardTags[card.Id];
            }

            return result;
        }

        public static IList<IRptCardSummary> FixupCustomListValues(this IList<IRptCardSummary> result, IDictionary<int, Dictionary<int, string>> customListValues)
        {
            foreach (var card in result.Where(a => customListValues.ContainsKey(a.Id)))
            {
                var i = card.Id;
                // Inner keys 0, 1 and 2 fill CustomList1 to CustomList3, and any other key is
                // ignored. A missing key leaves that slot unchanged, so {0:"A", 2:"C"} sets only
                // slots 1 and 3.
                if (customListValues[i].ContainsKey(0))
                {
                    card.CustomList1 = customListValues[i][0];
                }
                if (customListValues[i].ContainsKey(1))
                {
                    card.CustomList2 = customListValues[i][1];
                }
                if (customListValues[i].ContainsKey(2))
                {
                    card.CustomList3 = customListValues[i][2];
                }
            }
            return result;
        }
    }
}
