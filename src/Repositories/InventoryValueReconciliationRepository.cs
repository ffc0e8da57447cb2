/*
 * Builds the inventory value reconciliation report rows. One query joins each inventoried item to
 * its asset account and reads the item's current quantity and value. The rows are then sorted in
 * memory. Each row then gets its stock as of the date, summed over every location, and its asset
 * account's general ledger balance as of the date. The one adapter serves all four fetches and is
 * disposed on return, so the rows are materialized with ToList first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.Services.Repositories.Inventory;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Utilities;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal class InventoryValueReconciliationRepository
    {
        /// <summary>
        /// One row per inventoried item, under its asset account, by account and item number: the
        /// item's quantity and value on hand now, its quantity and value as of the date at all its
        /// locations, and the asset account's balance as of the date.
        /// </summary>
        public static IEnumerable<IRptInventoryValueReconciliation> GetInventoryValueReconciliation(IAdapterContext context, DateTime asOf)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var factory = new QueryFactory();
                // The inner join drops items whose asset account id matches no account, and the
                // Where keeps only rows with an inventoried part record. The projector reads
                // columns by position, so indexes 0 to 14 must follow the Select list's order.
                // Index 4, the item's record id, fills both Id and ItemId.
                var query = factory.Create()
                    .From(ItemHelper.ItemsWithParts(factory)
                        .InnerJoin(factory.Account).On(ItemFields.AssetAccountId == AccountFields.RecordId))
                    .Where(InventoriedItemFields.RecordId != null)
                    .Select(AccountFields.RecordId, AccountFields.AcctType, AccountFields.AccountIdentifier, AccountFields.AccountName,
                        ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName, ItemFields.ItemDescription,
                        SoldItemFields.SellingUnitOfMeasure, SoldItemFields.BaseSellingPrice, PurchasedItemFields.BuyingUnitOfMeasure,
                        PurchasedItemFields.LastPurchasedPrice, PurchasedItemFields.StandardCost, ItemFields.QuantityOnHand, ItemFields.ValueOnHand)
                    .WithProjector(f => new RptInventoryValueReconciliation
                    {
                        Id = f.Get<int>(4),
                        AccountId = f.Get<int>(0),
                        AccountType = f.Get<AccountType>(1).ToString(),
                        AccountNumber = f.Get<string>(2),
                        AccountName = f.Get<string>(3),
                        ItemId = f.Get<int>(4),
                        ItemNumber = f.Get<string>(5),
                        ItemName = f.Get<string>(6),
                        ItemDescription = f.Get<string>(7),
                        SellingUnitOfMeasure = f.Get<string>(8),
                        BaseSellingPrice = f.Get<decimal?>(9),
                        BuyingUnitOfMeasure = f.Get<string>(10),
                        LastPuchasedPrice = f.Get<decimal?>(11),
                        StandardCost = f.Get<decimal?>(12),
                        QuantityOnHand = f.Get<double?>(13),
                        CurrentValueOnHand = f.Get<decimal?>(14)
                    });
                // Sorting happens in memory after the fetch: by account number, then item number.
                // This keeps each account's items together.
                var rows = adapter.FetchQuery(query).OrderBy(r => r.AccountNumber).ThenBy(r => r.ItemNumber).ToList();

                var stocks = ItemsRegisterSummaryRepository.GetInventoryStocksAsOf(adapter, asOf, null);
                // Id 0 is appended to the fetched location ids, so the stock key built for the
                // item with location 0 is summed as well.
                var locationIds = adapter.FetchQuery(factory.Create().Select(LocationFields.RecordId).WithProjector(f => f.Get<int>(0))).Concat(new[] { 0 }).ToList();
                var balances = AccountBalanceHelper.GetGeneralLedgerAccountBalanceAsOf(adapter, factory, asOf, Period13Options.Normal);
                foreach (var row in rows)
                {
                    // Item1 and Item2 of the stocks result are called as lookups on an
                    // item-by-location key; this line takes quantity and the next takes value. For
                    // an item at locations 3 and 5, the list is [3, 5, 0], so each figure is the
                    // sum of three lookups.
                    row.QuantityOnHandAsOfDate = locationIds.Sum(l => stocks.Item1(CombineExtensions.CreateItemByLocationKey(row.ItemId, l)));
                    row.CurrentValue = locationIds.Sum(l => stocks.Item2(CombineExtensions.CreateItemByLocationKey(row.ItemId, l)));
                    // The balance is looked up by the row's account id, so every item under the
                    // same asset account carries the same balance.
                    row.AccountBalance = balances.GetValueElseDefault(row.AccountId);
                }
                return rows;
            }
        }
    }
}
