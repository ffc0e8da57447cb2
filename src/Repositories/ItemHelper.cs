/*
 * Build item summaries for reports, either for the items an id subquery selects or for an explicit
 * id list that is read in batches. Before the item rows are read, the optional custom list and
 * custom field values are loaded into dictionaries keyed by item id and then by slot. The
 * projector copies slots 0, 1 and 2 into the properties numbered 1 to 3. ItemSummaryOptions
 * decides which of those extra lookups run; when one is off, its dictionary stays empty and the
 * matching properties are null.
 */
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    static partial class ItemHelper
    {
        /// <summary>
        /// Builds a summary for each item selected by itemIdQuery, keyed by item record id. When
        /// itemIdQuery is null, no filter is applied and every item is read.
        /// </summary>
        public static IDictionary<int, IRptItemSummary> GetItemSummary(IDataAccessAdapter adapter, QueryFactory factory, DynamicQuery<int> itemIdQuery, ItemSummaryOptions options)
        {
            // This starts empty so that, when custom lists are not requested, every lookup in the
            // projector misses and CustomList1 to CustomList3 stay null.
            IDictionary<int, Dictionary<int, string>> customLists = new Dictionary<int, Dictionary<int, string>>();
            if (options.IncludeCustomListValue)
            {
                // The lookup is given the same itemIdQuery as the item query below, so it is drawn
                // from the same item selection.
                customLists = GetItemCustomListValues(adapter, factory, itemIdQuery);
            }

            IDictionary<int, Dictionary<int, string>> customFields = new Dictionary<int, Dictionary<int, string>>();
            if (options.IncludeCustomFieldValue)
            {
                customFields = GetItemCustomFields(adapter, factory, itemIdQuery);
            }

            PredicateExpression predicate = null;
            if (itemIdQuery != null)
            {
                predicate = new PredicateExpression();
                // The id filter is an IN over the subquery, so items are selected in the database
                // rather than by loading the ids first.
                predicate.Add(InPredicateProducers.In(ItemFields.RecordId, itemIdQuery));
            }

            var itemQuery = factory.Item.Where(predicate)
                .Select(ItemFields.RecordId, ItemFields.ItemName, ItemFields.ItemDescription, ItemFields.ItemNumber)
                .WithProjector(f =>
                {
                    // Each row looks up its id, column 0, in both dictionaries. An item with slots
                    // {0:"Red", 2:"Large"} gets CustomList1 "Red", CustomList2 null and
                    // CustomList3 "Large".
                    return new RptItemSummary()
                    {
                        Id = f.Get<int>(0),
                        Name = f.Get<string>(1),
                        Description = f.Get<string>(2),
                        ItemNumber = f.Get<string>(3),

                        CustomList1 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(0) ? customLists[f.Get<int>(0)][0] : null,
                        CustomList2 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(1) ? customLists[f.Get<int>(0)][1] : null,
                        CustomList3 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(2) ? customLists[f.Get<int>(0)][2] : null,

                        CustomField1 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(0) ? customFields[f.Get<int>(0)][0] : null,
                        CustomField2 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(1) ? customFields[f.Get<int>(0)][1] : null,
                        CustomField3 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(2) ? customFields[f.Get<int>(0)][2] : null,
                    };
                });

            // ToDictionary throws if two rows share a RecordId. The cast exposes each
            // RptItemSummary through the interface type of the result.
            return adapter.FetchQuery(itemQuery).ToDictionary(k => k.Id, k => (IRptItemSummary) k);
        }

        /// <summary>
        /// Both flags default to false, which skips both extra lookups and leaves every custom
        /// property null.
        /// </summary>
        internal class ItemSummaryOptions
        {
            public bool IncludeCustomListValue { get; set; }
            public bool IncludeCustomFieldValue { get; set; }
        }

        /// <summary>
        /// This gives the same summaries as GetItemSummary, but for a given id list read batch by
        /// batch, with each batch's IN list holding only that batch's ids. The results of all
        /// batches are merged into one dictionary.
        /// </summary>
        public static IDictionary<int, IRptItemSummary> GetItemSummaryByIds(IDataAccessAdapter adapter, QueryFactory factory, IEnumerable<int> itemIds, ItemSummaryOptions options)
        {
            var itemsById = new Dictionary<int, IRptItemSummary>();
            var itemIdBatches = ItemAnalyseSalesIdBatcher.CreateDistinctBatches(itemIds);

            foreach (var itemIdBatch in itemIdBatches)
            {
                // The dictionary is recreated on each pass, so this batch's projector only sees
                // custom values loaded for this batch's ids.
                IDictionary<int, Dictionary<int, string>> customLists = new Dictionary<int, Dictionary<int, string>>();
                if (options.IncludeCustomListValue)
                {
                    customLists = GetItemCustomListValuesByIds(adapter, factory, itemIdBatch);
                }

                IDictionary<int, Dictionary<int, string>> customFields = new Dictionary<int, Dictionary<int, string>>();
                if (options.IncludeCustomFieldValue)
                {
                    customFields = GetItemCustomFieldsByIds(adapter, factory, itemIdBatch);
                }

                // The filter uses the batch's ids directly instead of a subquery.
                var itemQuery = factory.Item.Where(InPredicateProducers.In(ItemFields.RecordId, itemIdBatch))
                     .Select(ItemFields.RecordId, ItemFields.ItemName, ItemFields.ItemDescription, ItemFields.ItemNumber)
                     .WithProjector(f =>
                     {
                         return new RptItemSummary()
                         {
                             Id = f.Get<int>(0),
                             Name = f.Get<string>(1),
                             Description = f.Get<string>(2),
                             ItemNumber = f.Get<string>(3),

                             CustomList1 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(0) ? customLists[f.Get<int>(0)][0] : null,
                             CustomList2 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(1) ? customLists[f.Get<int>(0)][1] : null,
                             CustomList3 = customLists.ContainsKey(f.Get<int>(0)) && customLists[f.Get<int>(0)].ContainsKey(2) ? customLists[f.Get<int>(0)][2] : null,

                             CustomField1 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(0) ? customFields[f.Get<int>(0)][0] : null,
                             CustomField2 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(1) ? customFields[f.Get<int>(0)][1] : null,
                             CustomField3 = customFields.ContainsKey(f.Get<int>(0)) && customFields[f.Get<int>(0)].ContainsKey(2) ? customFields[f.Get<int>(0)][2] : null,
                         };
                     });

                // An empty itemIds gives no batches and so an empty dictionary. Ids with no
                // matching item are simply missing from the result.
                var results = adapter.FetchQuery(itemQuery);

                foreach (var result in results)
                {
                    // Add throws on a duplicate key, so an id must not come back from two batches.
                    // This relies on the batches holding distinct ids.
                    itemsById.Add(result.Id, result);
                }
            }

            return itemsById;
        }
    }
}
