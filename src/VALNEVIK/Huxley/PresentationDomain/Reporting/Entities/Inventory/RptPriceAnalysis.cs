/*
 * Holds one item's price analysis row and also serves as an IHaveAverageCost and
 * IHaveCustomListValues row, so shared code typed to those interfaces can fill its cost, stock and
 * custom lists.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One item's selling price and tax code against its costs, all per selling unit.
    /// </summary>
    [Serializable]
    public class RptPriceAnalysis : IRptPriceAnalysis, IHaveCustomListValues, IHaveAverageCost
    {
        public int Id { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public IRptItemDetail ItemDetail { get; set; }
        public string SellTaxCode { get; set; }
        public decimal OnHand { get; set; }
        /// <summary>
        /// Nullable, unlike LastCost, so an unset average reads null while an unset last cost reads
        /// zero.
        /// </summary>
        public decimal? AverageCost { get; set; }
        public decimal LastCost { get; set; }
        public string CustomList1 { get; set; }
        public string CustomList2 { get; set; }
        public string CustomList3 { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
    }
}
