/*
 * Fills RptItemsRegisterDetail rows from ItemRegisterDetailRecord values through chainable
 * extension methods, each setting some fields and returning the same register. Running totals for
 * value, on-hand quantity and start quantity are stored on each record and read back through
 * PreviousRecord, so records must be mapped in sequence, with each predecessor mapped before its
 * successor. A record that begins a new item and location pair seeds its totals from callbacks
 * keyed by Group.ItemLocationKey. The line type decides the source code, the sign and scaling of
 * the quantity, and the amount formula.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    using System;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
    using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
    using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
    using VALNEVIK.Huxley.Utilities;


    internal static class ItemsRegisterDetailMapper
    {
        /// <summary>
        /// Supplies the numeric LineType stored by CreateNewRegister; line types outside these five
        /// keys go to GetValueElseDefault's fallback.
        /// </summary>
        private static readonly Dictionary<BusinessEventLineTypes, InventorySourceType> InventorySourceTypeMap =
            new Dictionary<BusinessEventLineTypes, InventorySourceType>
            {
                {BusinessEventLineTypes.Sale, InventorySourceType.SaleInvoice},
                {BusinessEventLineTypes.Purchase, InventorySourceType.PurchaseInvoice},
                {BusinessEventLineTypes.PurchaseRefund, InventorySourceType.PurchaseRefund},
                {BusinessEventLineTypes.ItemInventoryAdjust, InventorySourceType.InventoryAdjustment},
                {BusinessEventLineTypes.ItemBuild, InventorySourceType.Build}
            };

        /// <summary>
        /// The tested line types don't overlap, so at most one branch assigns Source, and any other
        /// line type leaves Source as it was.
        /// </summary>
        public static RptItemsRegisterDetail LineTypeToSource(this RptItemsRegisterDetail register, ItemRegisterDetailRecord record)
        {

            if (record.Group.LineType == BusinessEventLineTypes.Sale)
            {
                register.Source = "SJ";
            }

            if (record.Group.LineType == BusinessEventLineTypes.Purchase ||
                record.Group.LineType == BusinessEventLineTypes.PurchaseRefund)
            {
                register.Source = "PJ";
            }

            if (record.Group.LineType == BusinessEventLineTypes.ItemBuild ||
                record.Group.LineType == BusinessEventLineTypes.ItemInventoryAdjust)
            {
                register.Source = "IJ";
            }

            return register;
        }

        public static RptItemsRegisterDetail MapCurrentValue(
           this RptItemsRegisterDetail register, 
           ItemRegisterDetailRecord record,
           Func<ulong, decimal> getCurrentValue)
        {
            if (record.IsItemFirstRecord())
            {
                // The first record of an item and location takes the opening value plus this
                // amount; later records add the amount to the predecessor's unrounded total.
                record.CurrentValue = register.Amount.Value + getCurrentValue(record.Group.ItemLocationKey);
            }
            else {
                record.CurrentValue = record.PreviousRecord.CurrentValue + register.Amount.Value;
            }

            // Only the register gets the rounded value, and the record keeps full precision, so
            // rounding never accumulates. Example: an opening of 100.004 with amounts 0.003 and
            // 0.003 gives record totals 100.007 and 100.010, both shown as 100.01.
            register.CurrentValue = Math.Round(record.CurrentValue, 2);
            return register;
        }

        public static RptItemsRegisterDetail MapOnHandQuantity(
            this RptItemsRegisterDetail register, 
            ItemRegisterDetailRecord record,
            Func<ulong, double> getOnHandQuantity)
        {
            // Example: an opening on-hand of 10 and a sale of 1 selling unit holding 6 items gives
            // 10 - 6 = 4; a following purchase of 2 units at 1 item per buying unit gives 6.
            if (record.IsItemFirstRecord())
            {
                record.OnHandQuantity = record.CalculateQuantityChanged() + getOnHandQuantity(record.Group.ItemLocationKey);
            }
            else {
                record.OnHandQuantity = record.PreviousRecord.OnHandQuantity +
                                        record.CalculateQuantityChanged();
            }

            register.OnHandQuantity = record.OnHandQuantity;
            return register;
        }

        /// <summary>
        /// The start quantity is the stock before this record. It is rebuilt from the predecessor's
        /// start quantity and change rather than from its OnHandQuantity, so it only needs
        /// MapStartQuantity to have run on the predecessor. Example: an opening of 10 and a first
        /// change of -6 give starts of 10, then 4.
        /// </summary>
        public static RptItemsRegisterDetail MapStartQuantity(
            this RptItemsRegisterDetail register, 
            ItemRegisterDetailRecord record,
            Func<ulong, double> getOnHandQuantity)
        {
            if (record.IsItemFirstRecord())
            {
                record.StartQuantity = getOnHandQuantity(record.Group.ItemLocationKey);
            }
            else {
                record.StartQuantity = record.PreviousRecord.StartQuantity +
                                       record.PreviousRecord.CalculateQuantityChanged();
            }

            register.StartQuantity = record.StartQuantity;
            return register;
        }


        public static RptItemsRegisterDetail MapQuantityChanged(this RptItemsRegisterDetail register, ItemRegisterDetailRecord record)
        {
            register.QuantityChanged = record.CalculateQuantityChanged();
            return register;
        }

        /// <summary>
        /// getItem must return a non-null header. The function from GetItemRegisterHeader returns
        /// an empty header for unknown ids, so these reads always have an object to copy from.
        /// </summary>
        public static RptItemsRegisterDetail MapItemSummary(
            this RptItemsRegisterDetail register, 
            ItemRegisterDetailRecord record,
            Func<int, RptItemsRegisterDetailHeader> getItem)
        {

            var itemSummary = getItem(record.Group.ItemId);

            register.ItemSummary = itemSummary;
            register.ItemNumber = itemSummary.ItemNumber;
            register.ItemName = itemSummary.Name;
            register.ItemDescription = itemSummary.Description;
            register.CustomField1 = itemSummary.CustomField1;
            register.CustomField2 = itemSummary.CustomField2;
            register.CustomField3 = itemSummary.CustomField3;
            register.CustomList1 = itemSummary.CustomList1;
            register.CustomList2 = itemSummary.CustomList2;
            register.CustomList3 = itemSummary.CustomList3;
            return register;
        }

        /// <summary>
        /// Sales reduce stock and are scaled by items per selling unit; purchases add stock and are
        /// scaled by items per buying unit, each defaulting to 1 when unset. Every other line type,
        /// purchase refunds included, uses UnitCount unchanged. Example: a sale of 3 units with 12
        /// items per selling unit gives -36.
        /// </summary>
        internal static double CalculateQuantityChanged(this ItemRegisterDetailRecord record)
        {
            if (record.Group.LineType == BusinessEventLineTypes.Sale)
            {
                return -record.UnitCount
                        * record.Group.NumberItemsPerSellingUnit.GetValueOrDefault(1d);
            }
            if (record.Group.LineType == BusinessEventLineTypes.Purchase)
            {
                return record.UnitCount
                    * record.Group.NumberItemsPerBuyingUnit.GetValueOrDefault(1d);
            }

            return record.UnitCount;
        }

        /// <summary>
        /// Sales take their amount from the cost of sales callback; purchases and purchase refunds
        /// add the import tax callback's amount to the event line amount; other line types use the
        /// event line amount alone.
        /// </summary>
        public static decimal CalculateAmount(this ItemRegisterDetailRecord record, Func<ItemRegisterDetailRecord, decimal> getCostOfSales, Func<ItemRegisterDetailRecord, decimal> getImportTaxAmount)
        {
            if (record.Group.LineType == BusinessEventLineTypes.Sale)
            {
                return getCostOfSales(record);
            }

            if (record.Group.LineType == BusinessEventLineTypes.Purchase ||
                record.Group.LineType == BusinessEventLineTypes.PurchaseRefund)
            {
                return record.EventLineAmount + getImportTaxAmount(record);
            }

            return record.EventLineAmount;
        }

        /// <summary>
        /// A record starts a new item and location when it has no predecessor or the predecessor
        /// belongs to another item or location, which resets the running totals to that item and
        /// location's opening stock.
        /// </summary>
        private static bool IsItemFirstRecord(this ItemRegisterDetailRecord record)
        {
            
                return record.PreviousRecord == null
                       || record.PreviousRecord.Group.ItemId != record.Group.ItemId
                       || record.PreviousRecord.Group.LocationId != record.Group.LocationId;
        }

        /// <summary>
        /// The amount is passed to the register's constructor, which MapCurrentValue later reads
        /// through Amount; the other fields are copied from the record's group.
        /// </summary>
        public static RptItemsRegisterDetail CreateNewRegister(this ItemRegisterDetailRecord record, decimal amount)
        {
            return new RptItemsRegisterDetail(amount)
            {
                ItemId = record.Group.ItemId,
                Date = record.Group.Date,
                IDNumber = record.Group.IdNumber,
                Memo = record.Group.Memo,
                LineType = (int)InventorySourceTypeMap.GetValueElseDefault(record.Group.LineType),
                BusinessEventId = record.Group.BusinessEventId,
                AllocationMemo = record.Group.AllocationMemo,
                Category = record.Group.Category,
                StandardCost = record.Group.StandardCost
            };
        }

        /// <summary>
        /// Loads the item summaries, with custom list and custom field values, once and returns a
        /// lookup over that map, so repeated calls from MapItemSummary issue no further queries;
        /// unknown ids get an empty header rather than null.
        /// </summary>
        public static Func<int, RptItemsRegisterDetailHeader> GetItemRegisterHeader(HuxleyAdapter adapter)
        {
            var itemIdToItemMap = ItemHelper.GetItemSummary(
                adapter,
                new QueryFactory(),
                null,
                options: new ItemHelper.ItemSummaryOptions { IncludeCustomListValue = true, IncludeCustomFieldValue = true });
            return itemId => itemIdToItemMap.ContainsKey(itemId)
                ? new RptItemsRegisterDetailHeader(itemIdToItemMap[itemId])
                : new RptItemsRegisterDetailHeader();
        }

    }
}
