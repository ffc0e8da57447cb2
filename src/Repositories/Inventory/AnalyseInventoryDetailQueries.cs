/*
 * Builds the order-line rows of the analyse inventory detail. Sale order lines and open purchase
 * order lines go through one shared query that joins each line to its item, the item's buying and
 * selling unit sizes and the order's card. The two callers differ only in the line source, the
 * note and terms fields, and a fixed order of line fields that the shared query reads by position.
 * A second class holds the report's other reads: quantities on hand, card contacts, built items
 * and locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public static partial class AnalyseInventoryDetailRepository
    {
        /// <summary>
        /// One row per item line of a sale order, in the item's selling units.
        /// </summary>
        private static IEnumerable<RptAnalyseInventoryDetail> GetSaleOrders(HuxleyAdapter adapter)
        {
            var factory = new QueryFactory();
            // Sale orders pass no note and a null constant in the job position, so their rows have
            // a null Note and JobId.
            return ReadOrderLines(adapter, factory, AnalyseInventoryOrderType.SaleOrder, factory.SaleOrderLine
                    .InnerJoin(factory.SaleOrder).On(SaleOrderLineFields.SaleOrderId == SaleOrderFields.RecordId),
                null, SaleOrderFields.TermsPaymentType, SaleOrderLineFields.RecordId, SaleOrderLineFields.ItemId, SaleOrderFields.RecordId, SaleOrderFields.Description, SaleOrderFields.CardId,
                SaleOrderFields.DateOccurred, SaleOrderFields.PromisedDate, Functions.Constant(null), SaleOrderLineFields.LocationId);
        }

        /// <summary>
        /// One row per item line of an open purchase order, in the item's buying units.
        /// </summary>
        private static IEnumerable<RptAnalyseInventoryDetail> GetPurchaseOrders(HuxleyAdapter adapter)
        {
            var factory = new QueryFactory();
            // Only open purchase order lines supply a comment as the note and a job per line.
            return ReadOrderLines(adapter, factory, AnalyseInventoryOrderType.PurchaseOrder, CombineExtensions.OpenPurchaseOrderLines(factory),
                PurchaseOrderFields.Comment, PurchaseOrderFields.TermsPaymentType, PurchaseOrderLineFields.RecordId, PurchaseOrderLineFields.ItemId, PurchaseOrderFields.RecordId, PurchaseOrderFields.Description,
                PurchaseOrderFields.CardId, PurchaseOrderFields.DateOccurred, PurchaseOrderFields.PromisedDate, PurchaseOrderLineFields.JobId, PurchaseOrderLineFields.LocationId);
        }

        /// <summary>
        /// lineFields must hold nine entries in this order: line id, item id, order id, order
        /// description, card id, order date, promised date, job id, location id. Entries 1 and 4
        /// must be entity fields, because the joins cast them.
        /// </summary>
        private static IEnumerable<RptAnalyseInventoryDetail> ReadOrderLines(HuxleyAdapter adapter, QueryFactory factory, AnalyseInventoryOrderType orderType, IJoinOperand lines,
            object note, object terms, params object[] lineFields)
        {
            // The item join is inner, so a line with no matching item is left out. The purchased
            // item, sold item and card joins are left joins, so a missing row gives nulls. Columns
            // 0 to 8 are the line fields and 9 to 19 are item, card, note and terms. A null
            // location falls back to the primary location id, a missing purchased or sold row
            // makes that unit size 1, and null terms leave Terms null.
            var query = factory.Create()
                .From(lines
                    .InnerJoin(factory.Item).On(ItemFields.RecordId == (EntityField2)lineFields[1])
                    .LeftJoin(factory.PurchasedItem).On(PurchasedItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(factory.SoldItem).On(SoldItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(factory.Card).On(CardFields.RecordId == (EntityField2)lineFields[4]))
                .Select(lineFields.Concat(new[] { ItemFields.ItemNumber, ItemFields.ItemName, ItemFields.ItemDescription, PurchasedItemFields.NumberItemsPerBuyingUnit,
                    SoldItemFields.NumberItemsPerSellingUnit, CardFields.IsIndividual, CardFields.CompanyName, CardFields.Name, CardFields.Name2, note ?? Functions.Constant(null), terms }).ToArray())
                .WithProjector(f => new RptAnalyseInventoryDetail
                {
                    Id = f.Get<int>(0),
                    ItemId = f.Get<int>(1),
                    OrderType = orderType,
                    ItemOrderType = (int)orderType,
                    OrderId = f.Get<int>(2),
                    IDNumber = f.Get<string>(3),
                    CardId = f.Get<int>(4),
                    DateOrdered = f.Get<DateTime>(5),
                    DatePromised = f.Get<DateTime?>(6),
                    JobId = f.Get<int?>(7),
                    LocationId = f.Get<int?>(8) ?? AnalyseInventorySummaryRepository.PrimarylocationId,
                    ItemNumber = f.Get<string>(9),
                    ItemName = f.Get<string>(10),
                    ItemDescription = f.Get<string>(11),
                    BuyingUnits = f.Get<decimal?>(12) ?? 1m,
                    SellingUnits = f.Get<decimal?>(13) ?? 1m,
                    Name = CardHelper.GetCardName(f.Get<bool?>(14), f.Get<string>(15), f.Get<string>(16), f.Get<string>(17)),
                    Note = f.Get<string>(18),
                    Terms = f.Get<int?>(19) == null ? null : GetTermsText(f.Get<int>(19))
                });
            return adapter.FetchQuery(query);
        }
    }

    /// <summary>
    /// The analyse inventory detail's reads of the company file.
    /// </summary>
    internal static class AnalyseInventoryDetailLookups
    {
        /// <summary>
        /// Each item's quantity on hand over all its locations.
        /// </summary>
        public static IEnumerable<ItemOnHandQuantity> GetItemOnHandQuantities(this HuxleyAdapter adapter)
        {
            // One row per item, read from the item record's quantity column with no filter.
            return adapter.FetchQuery(new QueryFactory().Create()
                .Select(ItemFields.RecordId, ItemFields.QuantityOnHand)
                .WithProjector(f => new ItemOnHandQuantity { ItemId = f.Get<int>(0), Quantity = f.Get<decimal>(1) }));
        }

        /// <summary>
        /// Each card's contact, first phone and fax at its first address.
        /// </summary>
        public static IEnumerable<ItemCardContact> GetItemCardContactByCardId(this HuxleyAdapter adapter)
        {
            // Only address rows with location 1 are read, so a card with no such address has no
            // entry.
            return adapter.FetchQuery(new QueryFactory().Create()
                .Where(CardAddressFields.Location == 1)
                .Select(CardAddressFields.CardId, CardAddressFields.ContactName, CardAddressFields.Phone1, CardAddressFields.Fax)
                .WithProjector(f => new ItemCardContact { CardId = f.Get<int>(0), Name = f.Get<string>(1), Phone = f.Get<string>(2), Fax = f.Get<string>(3) }));
        }

        /// <summary>
        /// The items that are built from components.
        /// </summary>
        public static IEnumerable<ItemAutoBuild> GetItemAutoBuilds(this HuxleyAdapter adapter)
        {
            // Component rows repeat the built item's id once per component, and grouping in memory
            // keeps the first of each. An item with three components gives three rows but one
            // result.
            return adapter.FetchQuery(new QueryFactory().Create()
                .Select(AutoBuildComponentFields.ItemId)
                .WithProjector(f => new ItemAutoBuild { ItemId = f.Get<int>(0) })).GroupBy(a => a.ItemId).Select(g => g.First()).ToList();
        }

        public static IEnumerable<ItemLocation> GetItemLocation(this HuxleyAdapter adapter)
        {
            // One entry per location with its id, name and identifier, unfiltered.
            return adapter.FetchQuery(new QueryFactory().Create()
                .Select(LocationFields.RecordId, LocationFields.Name, LocationFields.Identifier)
                .WithProjector(f => new ItemLocation { LocationId = f.Get<int>(0), Name = f.Get<string>(1), Identifier = f.Get<string>(2) }));
        }
    }
}
