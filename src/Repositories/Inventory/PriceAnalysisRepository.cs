/*
 * Builds the price analysis rows in one query, then completes them in memory. The query joins each
 * item to its sold, purchased and inventoried parts and to its sell tax code, applies the filter,
 * orders by item number and projects the last cost as a computed column. After the fetch, custom
 * list values and average costs are matched to rows by item id, and the three custom field values
 * are copied in. Every lookup uses the same adapter, which the using block disposes once the list
 * is built.
 */
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Entities.Inventory;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.Repositories.Common;
using VALNEVIK.Huxley.Report.Services.Repositories.Purchases;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public static class PriceAnalysisRepository
    {
        /// <summary>
        /// The items that the filter keeps, by item number, each with its selling details, its sell
        /// tax code, its average and last cost per selling unit and its custom values.
        /// </summary>
        public static IEnumerable<IRptPriceAnalysis> GetPriceAnalysis(IAdapterContext context, RfPriceAnalysisFilterProperties filter)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var qf = new QueryFactory();
                // The projector reads the ten selected columns by position, so the Select list and
                // the Get indices must change together. Column 0 fills both the row's Id and its
                // ItemDetail Id. The tax code is a left join, so an item with no sell tax code
                // still gets a row with a null SellTaxCode. A missing standard cost becomes 0.
                var query = qf.Create()
                    .From(ItemHelper.ItemsWithParts(qf)
                        .LeftJoin(qf.TaxCode).On(TaxCodeFields.RecordId == SoldItemFields.SellTaxCodeId)
                        .JoinFilter(filter, qf))
                    .Where(filter.GetQueryPredicate())
                    .OrderBy(ItemFields.ItemNumber.Ascending())
                    .Select(ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName, SoldItemFields.BaseSellingPrice, SoldItemFields.SellTaxCodeId,
                        SoldItemFields.SellingUnitOfMeasure, SoldItemFields.NumberItemsPerSellingUnit, PurchasedItemFields.StandardCost, TaxCodeFields.Code,
                        ItemPurchaseQueryBuilder.CreateItemLastCostProjection())
                    .WithProjector(f => new RptPriceAnalysis
                    {
                        Id = f.Get<int>(0),
                        ItemNumber = f.Get<string>(1),
                        ItemName = f.Get<string>(2),
                        ItemDetail = new RptItemDetail
                        {
                            Id = f.Get<int>(0),
                            BaseSellingPrice = f.Get<decimal?>(3),
                            SellTaxCodeId = f.Get<int?>(4),
                            SellingUnitOfMeasure = f.Get<string>(5),
                            NumberItemsPerSellingUnit = f.Get<double?>(6),
                            StandardCost = f.Get<decimal?>(7) ?? 0m
                        },
                        SellTaxCode = f.Get<string>(8),
                        LastCost = f.Get<decimal>(9)
                    });
                // This lookup is loaded before the fetch, and the Select below reads it once per
                // row.
                var customFields = CustomFieldValueLookupHelper.LoadForItems(adapter);
                // The lambda Select runs lazily, so ToList has to run inside the using block while
                // the adapter is still open.
                return adapter.FetchQuery(query)
                    .ApplyCustomListValues(r => r.Id, CustomListValueLookupHelper.LoadForItems(adapter))
                    .ApplyAverageCostValues(true, r => r.Id, ItemAverageCostLookupHelper.Load(adapter))
                    .Select(r =>
                    {
                        // When values is null, the ?. operators set all three custom fields to
                        // null instead of throwing.
                        var values = customFields.GetValueElseDefault(r.Id);
                        r.CustomField1 = values?.CustomFieldValue1;
                        r.CustomField2 = values?.CustomFieldValue2;
                        r.CustomField3 = values?.CustomFieldValue3;
                        // The row is changed in place and returned, so each row object passes
                        // through unchanged in identity.
                        return r;
                    })
                    .ToList();
            }
        }
    }
}
