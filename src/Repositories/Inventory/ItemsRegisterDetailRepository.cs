/*
 * Builds the detail rows of an items register report. One adapter on the context's connection
 * serves every lookup: cost of sales, import tax, opening stock quantity and value, and item
 * headers. Detail records are grouped by a comparer that keeps lines of the same item, business
 * event and location together and puts each quantity-change line in a group of its own. Each group
 * becomes a totals record linked to the totals of the group before it, then passes through a chain
 * of mappers that form the report row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.API.FilterProperties.Inventory;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public partial class ItemsRegisterDetailRepository
    {
        public static IEnumerable<IRptItemsRegisterDetail> GetItemsRegisterDetail(IAdapterContext context, RfItemRegisterDetailsFilterProperties filter)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                // The lookups are prepared once, before grouping, and every group's mapping step
                // below shares them.
                var getCostOfSales = GetCostOfSales(adapter, filter);
                var getImportTaxAmount = GetImportTaxAmount(adapter, filter.DateFrom, filter.ItemFilters);
                // Opening figures are read as of the day before DateFrom, the position the period
                // starts from. Both tuple parts are lookups by item-and-location key, with
                // quantity in Item1 and value in Item2.
                var openingDate = filter.DateFrom.AddDays(-1);
                var stockAsOfDate = ItemsRegisterSummaryRepository.GetInventoryStocksAsOf(adapter, openingDate, filter.ItemFilters);
                var getOnHandQuantityAsOfDate = stockAsOfDate.Item1;
                var getCurrentValueAsOfDate = stockAsOfDate.Item2;
                var getItem = ItemsRegisterDetailMapper.GetItemRegisterHeader(adapter);
                // The result selector captures this variable and reassigns it for each group. Each
                // group's totals therefore point back to the totals of the group enumerated just
                // before it, and the first group gets null.
                ItemRegisterDetailRecord previousRecord = null;

                return GetItemsRegisterDetailRecords(adapter, filter)
                    .GroupBy(record => record.Group, record => record, (@group, groupedRecords) =>
                    {
                        var groupCollection = groupedRecords.ToListWithCheck();
                        // Amount and unit count are summed over the group's lines; for example,
                        // two lines of 10 and 5 units give a UnitCount of 15.
                        var totals = new ItemRegisterDetailRecord
                        {
                            EventLineAmount = groupCollection.Sum(r => r.EventLineAmount),
                            UnitCount = groupCollection.Sum(r => r.UnitCount),
                            Group = @group,
                            PreviousRecord = previousRecord
                        };
                        previousRecord = totals;

                        // The mappers run in this order on a new register row, built from the
                        // amount that CalculateAmount derives from the cost of sales and import
                        // tax lookups. Totals supplies the summed values, the group details and
                        // the previous record to each step.
                        return totals
                                .CreateNewRegister(totals.CalculateAmount(getCostOfSales, getImportTaxAmount))
                                .MapItemSummary(totals, getItem)
                                .MapCurrentValue(totals, getCurrentValueAsOfDate)
                                .MapOnHandQuantity(totals, getOnHandQuantityAsOfDate)
                                .MapStartQuantity(totals, getOnHandQuantityAsOfDate)
                                .MapQuantityChanged(totals)
                                .LineTypeToSource(totals);
                    }, new ItemRegisterDetailGroupRecordComparer()).ToListWithCheck();
            }
        }

        /// <summary>
        /// Two groups are equal only when the item, business event and location all match. Hashing
        /// on BusinessEventId alone stays consistent with that, because equal groups always share
        /// an event.
        /// </summary>
        private class ItemRegisterDetailGroupRecordComparer : IEqualityComparer<ItemRegisterDetailGroupRecord>
        {
            public bool Equals(ItemRegisterDetailGroupRecord x, ItemRegisterDetailGroupRecord y)
            {
                // Both line types are checked, so a quantity-change line never equals anything
                // and always ends up in a group of its own.
                if (x.LineType == BusinessEventLineTypes.PurchaseOrIWOLineQuantityChange || x.LineType == BusinessEventLineTypes.SaleOrOSLineQuantityChange
                    || y.LineType == BusinessEventLineTypes.PurchaseOrIWOLineQuantityChange || y.LineType == BusinessEventLineTypes.SaleOrOSLineQuantityChange)
                {
                    return false;
                }
                else if (x.ItemId == y.ItemId && x.BusinessEventId == y.BusinessEventId && x.LocationId == y.LocationId)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public int GetHashCode(ItemRegisterDetailGroupRecord obj)
            {
                return obj.BusinessEventId.GetHashCode();
            }
        }
    }

    /// <summary>
    /// Holds the figures for one group: the amounts summed from its event lines, the group key they
    /// came from, and a link to the previous group's record.
    /// </summary>
    internal class ItemRegisterDetailRecord
    {
        public decimal EventLineAmount { get; set; }
        public double UnitCount { get; set; }

        public double StartQuantity { get; set; }
        public double OnHandQuantity { get; set; }
        public decimal CurrentValue { get; set; }

        public ItemRegisterDetailGroupRecord Group { get; set; }
        public ItemRegisterDetailRecord PreviousRecord { get; set; }
    }

    internal class ItemRegisterDetailGroupRecord
    {
        private ulong? _key;
        public double? NumberItemsPerSellingUnit { get; set; }
        public double? NumberItemsPerBuyingUnit { get; set; }
        public int ItemId { get; set; }
        public int? LocationId { get; set; }
        public DateTime Date { get; set; }
        public string IdNumber { get; set; }
        public string Memo { get; set; }
        public BusinessEventLineTypes LineType { get; set; }
        public int BusinessEventId { get; set; }
        public string AllocationMemo { get; set; }
        public string Category { get; set; }
        public decimal? StandardCost { get; set; }

        /// <summary>
        /// The key is computed on first read and cached in _key, so later changes to ItemId or
        /// LocationId do not alter it. A null LocationId is keyed as location 0.
        /// </summary>
        public ulong ItemLocationKey => (_key ?? (_key = CombineExtensions.CreateItemByLocationKey(this.ItemId, this.LocationId ?? 0))).Value;
    }
}
