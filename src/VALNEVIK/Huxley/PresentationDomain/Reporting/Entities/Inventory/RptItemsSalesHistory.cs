/*
 * Pairs one item and its custom list values with a list of its monthly register rows.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One item with its sales of each month of two years.
    /// </summary>
    [Serializable]
    public class RptItemsSalesHistory : IRptItemsSalesHistory, IHaveCustomListValues
    {
        public int ItemId { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// Null until set; the class neither creates the list nor checks how many months it holds.
        /// </summary>
        public IList<IRptItemRegister> History { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
    }
}
