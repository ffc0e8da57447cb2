/*
 * Turns the item custom field rows, one per item and field index, into one record per item with
 * the values at indexes 0, 1 and 2, keyed by item id.
 */
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Common
{
    public static class CustomFieldValueLookupHelper
    {
        /// <summary>
        /// The values of the item custom fields 1 to 3 of each item that has any.
        /// </summary>
        public static IDictionary<int, CustomFieldValues> LoadForItems(HuxleyAdapter adapter)
        {
            // Grouping by item id makes one output row per item, and each projected column takes
            // the value of one field index from that item's rows.
            var query = new Domain.LLBLGen.FactoryClasses.QueryFactory().Create()
                .GroupBy(ItemCustomFieldFields.ItemId)
                .Select(ItemCustomFieldFields.ItemId, CreateCustomFieldValueProjection(0), CreateCustomFieldValueProjection(1), CreateCustomFieldValueProjection(2))
                .WithProjector(f => new CustomFieldValues { Id = f.Get<int>(0), CustomFieldValue1 = f.Get<string>(1), CustomFieldValue2 = f.Get<string>(2), CustomFieldValue3 = f.Get<string>(3) });
            // After the grouping each item id occurs once, so ToDictionary meets no duplicate key.
            return adapter.FetchQuery(query).ToDictionary(v => v.Id);
        }

        static IEntityFieldCore CreateCustomFieldValueProjection(int fieldIndex)
        {
            // The conditional gives the value only on the row with the wanted index and null on
            // the others, and Max skips nulls, so the column holds that value, or null if the item
            // has no such row. Index 0 is aliased CustomFieldValue1.
            return Functions.IIF(ItemCustomFieldFields.FieldIndex == fieldIndex, ItemCustomFieldFields.Value, null).Max().As("CustomFieldValue" + (fieldIndex + 1));
        }

        public class CustomFieldValues
        {
            public int Id { get; set; }
            public string CustomFieldValue1 { get; set; }
            public string CustomFieldValue2 { get; set; }
            public string CustomFieldValue3 { get; set; }
        }
    }
}
