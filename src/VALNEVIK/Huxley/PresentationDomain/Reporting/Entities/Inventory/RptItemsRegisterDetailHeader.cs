/*
 * Gathers the descriptive values of one item for the register lines that point to it; it is either
 * left empty or copied from an IRptItemSummary.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// The item that register lines belong to, with its custom values.
    /// </summary>
    [Serializable]
    public class RptItemsRegisterDetailHeader
    {
        public RptItemsRegisterDetailHeader()
        {
        }

        /// <summary>
        /// Copies nine text values: number, name, description, and the custom fields and lists. The
        /// item's id, active flag, account ids and quantity are not kept, and a null item throws
        /// NullReferenceException.
        /// </summary>
        public RptItemsRegisterDetailHeader(IRptItemSummary item)
        {
            ItemNumber = item.ItemNumber;
            Name = item.Name;
            Description = item.Description;
            CustomField1 = item.CustomField1;
            CustomField2 = item.CustomField2;
            CustomField3 = item.CustomField3;
            CustomList1 = item.CustomList1;
            CustomList2 = item.CustomList2;
            CustomList3 = item.CustomList3;
        }

        public string ItemNumber { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
