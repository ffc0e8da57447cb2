/*
 * Builds the item sales history queries: one for the chosen items' numbers and names, and one for
 * their monthly register figures over a 24-month window.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    public partial class ItemSalesHistoryRepository
    {
        private DynamicQuery<RptItemsSalesHistory> CreateItemQuery(IPredicate itemIdPredicate)
        {
            return new QueryFactory().Create()
                .Where(itemIdPredicate)
                .Select(ItemFields.RecordId, ItemFields.ItemNumber, ItemFields.ItemName)
                .WithProjector(f => new RptItemsSalesHistory { ItemId = f.Get<int>(0), ItemNumber = f.Get<string>(1), ItemName = f.Get<string>(2) });
        }

        /// <summary>
        /// The register months of the two years from the start date's month, ordered by item, year
        /// and month, as the mapping walks them.
        /// </summary>
        private DynamicQuery<RptItemRegister> CreateSaleHistoryQuery(DateTime startDate, IPredicate itemRegisterIdPredicate)
        {
            // Months are counted as year times 12 plus month, so the window can cross years. March
            // 2023 gives 24279, and the window ends at 24302, which is February 2025.
            var firstMonth = startDate.Year * 12 + startDate.Month;
            // The same count is built from the register's year and month columns, so the
            // comparison runs inside the query.
            var monthNumber = ItemRegisterFields.Year * 12 + ItemRegisterFields.Month;
            // The lower bound is inclusive and the upper one exclusive, so exactly 24 months
            // match. Null figures for a month come back as zero.
            return new QueryFactory().Create()
                .Where(new PredicateExpression(itemRegisterIdPredicate)
                    .AddWithAnd(monthNumber.GreaterEqual(firstMonth))
                    .AddWithAnd(monthNumber.LesserThan(firstMonth + 24)))
                .OrderBy(ItemRegisterFields.ItemId.Ascending(), ItemRegisterFields.Year.Ascending(), ItemRegisterFields.Month.Ascending())
                .Select(ItemRegisterFields.ItemId, ItemRegisterFields.Year, ItemRegisterFields.Month,
                    ItemRegisterFields.SoldAmount, ItemRegisterFields.SoldUnits, ItemRegisterFields.CostOfSales)
                .WithProjector(f => new RptItemRegister
                {
                    ItemId = f.Get<int>(0),
                    Year = f.Get<int>(1),
                    Month = f.Get<int>(2),
                    SoldAmount = f.Get<decimal?>(3) ?? 0m,
                    SoldUnits = f.Get<decimal?>(4) ?? 0m,
                    CostOfSales = f.Get<decimal?>(5) ?? 0m
                });
        }
    }
}
