/*
 * Holds an item's identity, custom values, linked account ids and quantity on hand. It can be
 * built empty, from four core values, or as a copy of any IRptItemSummary;
 * RptAnalyseInventoryDetail holds one as its Item.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    [Serializable]
    public class RptItemSummary : IRptItemSummary
    {
        /// <summary>
        /// Leaves every property at its default: null strings, false, null account ids and zero
        /// quantity.
        /// </summary>
        public RptItemSummary()
        {
        }

        /// <summary>
        /// Sets only id, number, name and active flag; description, custom values, account ids and
        /// quantity keep their defaults.
        /// </summary>
        public RptItemSummary(int id, string itemNumber, string name, bool isActive)
        {
            Id = id;
            ItemNumber = itemNumber;
            Name = name;
            IsActive = isActive;
        }

        /// <summary>
        /// A copy of the summary.
        /// </summary>
        public RptItemSummary(IRptItemSummary summary)
        {
            // Copies all sixteen properties one by one, and since each is a string or value type,
            // later changes to the copy never reach the source. A null summary throws
            // NullReferenceException here, before any property is set.
            Id = summary.Id;
            ItemNumber = summary.ItemNumber;
            Name = summary.Name;
            Description = summary.Description;
            CustomList1 = summary.CustomList1;
            CustomList2 = summary.CustomList2;
            CustomList3 = summary.CustomList3;
            CustomField1 = summary.CustomField1;
            CustomField2 = summary.CustomField2;
            CustomField3 = summary.CustomField3;
            IsActive = summary.IsActive;
            IncomeAccountId = summary.IncomeAccountId;
            AssetAccountId = summary.AssetAccountId;
            CostOfSalesAccountId = summary.CostOfSalesAccountId;
            ExpenseAccountId = summary.ExpenseAccountId;
            QuantityOnHand = summary.QuantityOnHand;
        }

        public int Id { get; set; }
        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, so an unset account id reads null rather than zero.
        /// </summary>
        public int? IncomeAccountId { get; set; }
        public int? AssetAccountId { get; set; }
        public int? CostOfSalesAccountId { get; set; }
        public int? ExpenseAccountId { get; set; }
        public decimal QuantityOnHand { get; set; }
    }
}
