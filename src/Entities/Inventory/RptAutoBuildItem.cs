/*
 * Flat, serializable record pairing one built item with one of its components for an inventory
 * report. Built-prefixed properties carry the built item's number, name, description, quantity,
 * custom fields and custom lists. Component-prefixed ones carry the component's required, on-hand,
 * committed and on-order quantities, costs, units of measure, reorder settings and custom values.
 * Every property is a plain auto-property with no checks, so whatever is assigned is reported as
 * is.
 */
#region Using Directives

using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;

#endregion

namespace VALNEVIK.Huxley.Report.Services.Entities.Inventory
{
    [Serializable]
    public class RptAutoBuildItem : IRptAutoBuildItem
    {
        /// <summary>
        /// Row identifier, separate from BuiltItemId and ComponentItemId.
        /// </summary>
        public int Id { get; set; }

        public int BuiltItemId { get; set; }

        public string BuiltItemNumber { get; set; }

        public string BuiltItemName { get; set; }

        public string BuiltItemDescription { get; set; }

        public decimal BuiltQuantity { get; set; }

        public string BuiltCustomField1 { get; set; }

        public string BuiltCustomField2 { get; set; }

        public string BuiltCustomField3 { get; set; }

        public string BuiltCustomList1 { get; set; }

        public string BuiltCustomList2 { get; set; }

        public string BuiltCustomList3 { get; set; }

        public int ComponentItemId { get; set; }

        public string ComponentItemNumber { get; set; }

        public string ComponentItemName { get; set; }

        public string ComponentItemDescription { get; set; }

        public decimal ComponentQuantityRequired { get; set; }

        public decimal ComponentQuantityOnHand { get; set; }

        public decimal ComponentQuantityCommitted { get; set; }

        public decimal ComponentQuantityOnOrder { get; set; }

        /// <summary>
        /// The only nullable cost on the record, so a missing average cost stays distinct from
        /// zero; ComponentStandardCost always has a value.
        /// </summary>
        public decimal? ComponentAverageCost { get; set; }

        public decimal ComponentStandardCost { get; set; }

        public string ComponentSellingUnitOfMeasure { get; set; }

        public decimal ComponentItemsPerSellingUnit { get; set; }

        public string ComponentBuyingUnitOfMeasure { get; set; }

        public decimal ComponentItemsPerBuyingUnit { get; set; }

        public decimal ComponentReorderQuantity { get; set; }

        public decimal ComponentRestockingLevel { get; set; }

        public string ComponentCustomField1 { get; set; }

        public string ComponentCustomField2 { get; set; }

        public string ComponentCustomField3 { get; set; }

        public string ComponentCustomList1 { get; set; }

        public string ComponentCustomList2 { get; set; }

        public string ComponentCustomList3 { get; set; }
    }
}
