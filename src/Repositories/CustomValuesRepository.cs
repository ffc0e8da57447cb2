/*
 * Reads the label of each custom list, every value of those lists and the label of each custom
 * field, each as one flat query filtered by kind and mapped into report rows. Each method opens
 * its own adapter on the context's connection, fetches the whole result into a list and disposes
 * the adapter before returning.
 */
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    /// <summary>
    /// Reads the custom list labels, list values and custom field labels of record kinds. As with
    /// the card and item id queries, null types leave the query unfiltered, so every kind is read.
    /// </summary>
    internal static class CustomValuesRepository
    {
        /// <summary>
        /// A call that passes no types gets an empty array from params, not null, so an unfiltered
        /// read needs an explicit null argument.
        /// </summary>
        public static List<RptCustomList> GetCustomLists(IAdapterContext context, params CustomListType[] listTypes)
        {
            // The adapter is disposed when the using block ends, and the fetched list is already
            // complete by then.
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var query = factory.Create()
                    .Where(CreateTypePredicate(CustomListFields.ListType, listTypes))
                    .Select(CustomListFields.ListType,
                        CustomListFields.ListIndex,
                        CustomListFields.Label)
                    .WithProjector(f => new RptCustomList
                    {
                        ListType = f.Get<CustomListType>(0),
                        ListIndex = f.Get<int>(1),
                        Label = f.Get<string>(2)
                    });

                return adapter.FetchQuery(query);
            }
        }

        /// <summary>
        /// Each value carries the type and index of the list it belongs to.
        /// </summary>
        public static List<RptCustomListValue> GetCustomListValues(IAdapterContext context, params CustomListType[] listTypes)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // The inner join drops any value whose list record id matches no custom list. It
                // also lets the type filter test the type of the value's own list.
                var query = factory.Create()
                    .From(factory.CustomListValue
                        .InnerJoin(factory.CustomList)
                        .On(CustomListValueFields.CustomListRecordId == CustomListFields.RecordId))
                    .Where(CreateTypePredicate(CustomListFields.ListType, listTypes))
                    .Select(CustomListFields.ListType,
                        CustomListFields.ListIndex,
                        CustomListValueFields.Value)
                    .WithProjector(f => new RptCustomListValue
                    {
                        ListType = f.Get<CustomListType>(0),
                        ListIndex = f.Get<int>(1),
                        Value = f.Get<string>(2)
                    });

                return adapter.FetchQuery(query);
            }
        }

        /// <summary>
        /// Same shape as GetCustomLists, over the custom field labels instead of the lists.
        /// </summary>
        public static List<RptCustomField> GetCustomFields(IAdapterContext context, params CustomFieldType[] fieldTypes)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                var query = factory.Create()
                    .Where(CreateTypePredicate(CustomFieldFields.FieldType, fieldTypes))
                    .Select(CustomFieldFields.FieldType,
                        CustomFieldFields.FieldIndex,
                        CustomFieldFields.Label)
                    .WithProjector(f => new RptCustomField
                    {
                        FieldType = f.Get<CustomFieldType>(0),
                        FieldIndex = f.Get<int>(1),
                        Label = f.Get<string>(2)
                    });

                return adapter.FetchQuery(query);
            }
        }

        /// <summary>
        /// A null array gives a null predicate, which Where takes as no condition. Otherwise the
        /// type field must equal one of the given values: two types give a single IN test over
        /// those two.
        /// </summary>
        private static IPredicate CreateTypePredicate<T>(EntityField2 typeField, T[] types)
        {
            return types == null ? null : new PredicateExpression(typeField.In(types));
        }
    }
}
