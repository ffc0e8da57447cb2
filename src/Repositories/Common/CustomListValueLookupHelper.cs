/*
 * Loads each item's values for three item custom lists in one grouped query, copies them onto
 * report rows by item id, and builds row predicates from filter descriptions. LoadForItems must
 * run first, because ApplyCustomListValues looks up every row id in the dictionary it returns.
 */
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Common
{
    public static class CustomListValueLookupHelper
    {
        /// <summary>
        /// Every item's values of the item custom lists 1 to 3, null where it has none.
        /// </summary>
        public static IDictionary<int, CustomListValues> LoadForItems(HuxleyAdapter adapter)
        {
            var factory = new QueryFactory();
            // The left joins keep items that have no values, and the CustomList join only matches
            // item-type lists. Grouping by item with one MAX(IIF) per list index turns the rows
            // into columns: an item with "Red" in list index 0 and "Large" in index 2 gets "Red",
            // null and "Large".
            var query = factory.Create()
                .From(factory.Item
                    .LeftJoin(factory.InventoryCustomListValue).On(InventoryCustomListValueFields.ItemId == ItemFields.RecordId)
                    .LeftJoin(factory.CustomListValue).On(InventoryCustomListValueFields.CustomListValueId == CustomListValueFields.RecordId)
                    .LeftJoin(factory.CustomList).On(CustomListValueFields.CustomListRecordId == CustomListFields.RecordId & CustomListFields.ListType == CustomListType.Item))
                .GroupBy(ItemFields.RecordId)
                .Select(ItemFields.RecordId, CreateCustomListValueProjection(0), CreateCustomListValueProjection(1), CreateCustomListValueProjection(2))
                .WithProjector(f => new CustomListValues
                {
                    Id = f.Get<int>(0),
                    CustomListValue1 = f.Get<string>(1),
                    CustomListValue2 = f.Get<string>(2),
                    CustomListValue3 = f.Get<string>(3)
                });
            return adapter.FetchQuery(query).ToDictionary(v => v.Id);
        }

        /// <summary>
        /// listIndex is zero-based, and the alias adds one, so index 0 becomes CustomListValue1.
        /// </summary>
        static IEntityFieldCore CreateCustomListValueProjection(int listIndex)
        {
            // Values from lists that did not join have a null list index and so count as null. If
            // an item has several values in the same list, MAX keeps the largest.
            return Functions.IIF(CustomListFields.ListIndex == listIndex, CustomListValueFields.Value, null)
                .Max()
                .As("CustomListValue" + (listIndex + 1));
        }

        /// <summary>
        /// Runs lazily, so each row is written only as it is enumerated; a row id that is not in
        /// the lookup throws KeyNotFoundException.
        /// </summary>
        public static IEnumerable<T> ApplyCustomListValues<T>(this IEnumerable<T> seq, Func<T, int> idSelector, IDictionary<int, CustomListValues> customListValuesLookup) where T : class, IHaveCustomListValues
        {
            foreach (var r in seq)
            {
                var values = customListValuesLookup[idSelector(r)];
                r.CustomList1 = values.CustomListValue1;
                r.CustomList2 = values.CustomListValue2;
                r.CustomList3 = values.CustomListValue3;
                yield return r;
            }
        }

        /// <summary>
        /// Returns one exact, case-sensitive equality test for each description that is not blank,
        /// and an empty list when none is set.
        /// </summary>
        public static IList<Predicate<T>> CreateFilterPredicates<T>(API.FilterProperties.RfItemFilterGroup filterProps) where T : IHaveCustomListValues
        {
            var result = new List<Predicate<T>>();

            if (!string.IsNullOrWhiteSpace(filterProps.CustomListDesc1))
            {
                result.Add(r => r.CustomList1 == filterProps.CustomListDesc1);
            }

            if (!string.IsNullOrWhiteSpace(filterProps.CustomListDesc2))
            {
                result.Add(r => r.CustomList2 == filterProps.CustomListDesc2);
            }

            if (!string.IsNullOrWhiteSpace(filterProps.CustomListDesc3))
            {
                result.Add(r => r.CustomList3 == filterProps.CustomListDesc3);
            }

            return result;
        }
    }

    /// <summary>
    /// One item's custom list values; Id is the item record id used as the lookup key.
    /// </summary>
    public class CustomListValues
    {
        public int Id { get; set; }
        public string CustomListValue1 { get; set; }
        public string CustomListValue2 { get; set; }
        public string CustomListValue3 { get; set; }
    }
}
