/*
 * Sales analysis row for one item. It pairs the item's detail and summary with its sales figures
 * and implements both same-named IRptItemAnalyseSales interfaces.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptItemAnalyseSales : VALNEVIK.Huxley.Report.API.Entities.IRptItemAnalyseSales, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales.IRptItemAnalyseSales
    {
        /// <summary>
        /// Id can only be set here, so it stays fixed for the life of the object.
        /// </summary>
        public RptItemAnalyseSales(int id)
        {
            this.Id = id;
        }

        public int Id { get; private set; }

        public IRptItemDetail ItemDetail { get; set; }
        public IRptItemSummary ItemSummary { get; set; }
        /// <summary>
        /// Each figure is an independent settable value. Nothing here derives GrossProfit or
        /// PercentMargin from TotalSales and CostOfSales, so whoever fills the object must keep
        /// them consistent.
        /// </summary>
        public decimal TotalSales { get; set; }
        public decimal CostOfSales { get; set; }
        public decimal GrossProfit { get; set; }
        public decimal PercentMargin { get; set; }
        public decimal UnitSold { get; set; }
        public decimal AverageCost { get; set; }
    }
}
