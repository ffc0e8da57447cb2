/*
 * Reads the item lines that move stock and the data needed to value them in the items register.
 * GetItemsRegisterDetailRecords fetches the lines that the filter keeps, limited to the types in
 * StockLineTypes, and projects each into a record with its group fields. GetCostOfSales and
 * GetImportTaxAmount each fetch their lookup data once and return a function that values one
 * record at a time, so a caller builds them once and then applies them across all records.
 * GetImportTaxAmount gets its per-unit duties from GetUnitImportDuties, keyed by event id and item
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Report.Services.FilterProperties;
using VALNEVIK.Huxley.Report.Services.FilterProperties.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    /// <summary>
    /// The company file's reads of the items register: the item lines that move stock, their cost of
    /// sales and their import duty.
    /// </summary>
    public partial class ItemsRegisterDetailRepository
    {
        /// <summary>
        /// The line types that count as stock movements. The query's Where keeps only lines of
        /// these types, so a line of any other type on the same event never reaches the register.
        /// </summary>
        private static readonly BusinessEventLineTypes[] StockLineTypes =
        {
            BusinessEventLineTypes.Sale, BusinessEventLineTypes.Purchase, BusinessEventLineTypes.PurchaseRefund,
            BusinessEventLineTypes.ItemInventoryAdjust, BusinessEventLineTypes.ItemBuild,
            BusinessEventLineTypes.PurchaseOrIWOLineQuantityChange, BusinessEventLineTypes.SaleOrOSLineQuantityChange
        };

        /// <summary>
        /// The stock lines of the events that the filter keeps, ordered by item, location, date, event
        /// and line, as the running totals need.
        /// </summary>
        internal static IEnumerable<ItemRegisterDetailRecord> GetItemsRegisterDetailRecords(HuxleyAdapter adapter, RfItemRegisterDetailsFilterProperties filter)
        {
            var qf = new QueryFactory();
            // Sold and purchased items are left-joined, so an item with no selling or buying side
            // reads its units-per-unit fields and StandardCost as null. The filter adds its own
            // joins and predicate, and the stock-type test is ANDed onto that predicate.
            var query = qf.Create()
                .From(qf.BusinessEventLine
                    .InnerJoin(qf.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId)
                    .InnerJoin(qf.Item).On(BusinessEventLineFields.ItemId == ItemFields.RecordId)
                    .LeftJoin(qf.SoldItem).On(SoldItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(qf.PurchasedItem).On(PurchasedItemFields.RecordId == ItemFields.RecordId)
                    .LeftJoin(qf.Category).On(BusinessEventFields.CategoryId == CategoryFields.RecordId)
                    .JoinFilter(filter, qf))
                .Where(filter.GetQueryPredicate().AddWithAnd(BusinessEventLineFields.Type.In(StockLineTypes)))
                .Select(BusinessEventLineFields.RecordId, BusinessEventLineFields.Amount, BusinessEventLineFields.UnitCount,
                    SoldItemFields.NumberItemsPerSellingUnit, PurchasedItemFields.NumberItemsPerBuyingUnit, BusinessEventLineFields.ItemId,
                    BusinessEventLineFields.LocationId, BusinessEventFields.DateOccurred, BusinessEventFields.Description, BusinessEventFields.Memo,
                    BusinessEventLineFields.Type, BusinessEventLineFields.BusinessEventId, BusinessEventLineFields.Description, CategoryFields.Name,
                    PurchasedItemFields.StandardCost)
                .WithProjector(f => new
                {
                    LineId = f.Get<int>(0),
                    Record = new ItemRegisterDetailRecord
                    {
                        EventLineAmount = f.Get<decimal>(1),
                        UnitCount = f.Get<double>(2),
                        Group = new ItemRegisterDetailGroupRecord
                        {
                            NumberItemsPerSellingUnit = f.Get<double?>(3),
                            NumberItemsPerBuyingUnit = f.Get<double?>(4),
                            ItemId = f.Get<int>(5),
                            LocationId = f.Get<int?>(6),
                            Date = f.Get<DateTime>(7),
                            IdNumber = f.Get<string>(8),
                            Memo = f.Get<string>(9),
                            LineType = f.Get<BusinessEventLineTypes>(10),
                            BusinessEventId = f.Get<int>(11),
                            AllocationMemo = f.Get<string>(12),
                            Category = f.Get<string>(13),
                            StandardCost = f.Get<decimal?>(14)
                        }
                    }
                });
            // Sorting happens in memory after the fetch, and a null location sorts as 0. LineId is
            // projected only to break ties between lines of the same event and is dropped by the
            // Select. ToList materializes the rows so the fetch runs once.
            return adapter.FetchQuery(query)
                .OrderBy(r => r.Record.Group.ItemId).ThenBy(r => r.Record.Group.LocationId ?? 0)
                .ThenBy(r => r.Record.Group.Date).ThenBy(r => r.Record.Group.BusinessEventId).ThenBy(r => r.LineId)
                .Select(r => r.Record)
                .ToList();
        }

        /// <summary>
        /// A sale's cost, negative as it takes value out of stock: the unit cost of sale that its
        /// invoice posted for the item, times the units sold.
        /// </summary>
        internal static Func<ItemRegisterDetailRecord, decimal> GetCostOfSales(HuxleyAdapter adapter, RfItemRegisterDetailsFilterProperties filter)
        {
            // The unit costs of sale are read once, when this function is built, and are not read
            // again for each record.
            var costsOfSale = SaleLines.GetUnitCostsOfSale(adapter, new QueryFactory());
            // The cost is negated because a sale takes value out of stock. The record's double
            // unit count is cast to decimal before it is passed on.
            return record => -ItemSaleDetailRepository.GetCostOfSale(costsOfSale, record.Group.BusinessEventId, record.Group.ItemId, (decimal)record.UnitCount);
        }

        /// <summary>
        /// A purchase's import duty: the duty per unit of its event and item from the given date,
        /// times the units; 0 for other lines.
        /// </summary>
        internal static Func<ItemRegisterDetailRecord, decimal> GetImportTaxAmount(HuxleyAdapter adapter, DateTime dateFrom, IEnumerable<int> itemIds)
        {
            // The only event filter applied here is the date lower bound, so duties come from
            // every event on or after dateFrom for the given items.
            var unitDuties = GetUnitImportDuties(adapter, BusinessEventFields.DateOccurred >= dateFrom, itemIds);
            return record =>
            {
                // The key pairs event id with item id, matching the key that GetUnitImportDuties
                // builds.
                var key = Tuple.Create(record.Group.BusinessEventId, record.Group.ItemId);
                // For example, a unit duty of 2.50 on 4 units gives 10.00. A line whose event and
                // item have no pre-import duty row gets 0.
                return unitDuties.ContainsKey(key) ? unitDuties[key] * (decimal)record.UnitCount : 0m;
            };
        }

        /// <summary>
        /// The import duty per unit of each item of the events that the filter keeps, where the
        /// event's line of the item has a pre-import manual tax code.
        /// </summary>
        internal static IDictionary<Tuple<int, int>, decimal> GetUnitImportDuties(HuxleyAdapter adapter, IPredicate eventFilter, IEnumerable<int> itemIds)
        {
            var qf = new QueryFactory();
            // This query takes only lines whose tax code is of the pre-import manual type and
            // whose item is among itemIds.
            var query = qf.Create()
                .From(qf.BusinessEventLine
                    .InnerJoin(qf.BusinessEvent).On(BusinessEventLineFields.BusinessEventId == BusinessEventFields.RecordId)
                    .InnerJoin(qf.TaxCode).On(BusinessEventLineFields.TaxCodeId == TaxCodeFields.RecordId))
                .Where(new PredicateExpression(eventFilter)
                    .AddWithAnd(TaxCodeFields.TaxCodeType == TaxCodeType.ManualTaxPreImport)
                    .AddWithAnd(BusinessEventLineFields.ItemId.BuildInPredicate(itemIds)))
                .Select(BusinessEventLineFields.BusinessEventId, BusinessEventLineFields.ItemId, BusinessEventLineFields.UnitAmountInclusive, BusinessEventLineFields.UnitAmount)
                .WithProjector(f => new { EventId = f.Get<int>(0), ItemId = f.Get<int>(1), UnitDuty = f.Get<decimal>(2) - f.Get<decimal>(3) });
            // The per-unit duty is the tax-inclusive unit amount less the exclusive one, for
            // example 12.50 − 10.00 = 2.50. When an event has several such lines for the same
            // item, only the first row fetched is kept. This stops ToDictionary from throwing on a
            // duplicate key. The query has no ORDER BY, so which of those lines counts first is
            // not fixed.
            return adapter.FetchQuery(query)
                .GroupBy(d => Tuple.Create(d.EventId, d.ItemId))
                .ToDictionary(g => g.Key, g => g.First().UnitDuty);
        }
    }
}
