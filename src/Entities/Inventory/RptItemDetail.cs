/*
 * Serializable carrier of an item's selling details: base price, sell tax code id, selling unit
 * and items per unit, plus standard cost. The price, tax code and unit count may be null.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Entities.Inventory
{
    [Serializable]
    public class RptItemDetail : IRptItemDetail
    {
        #region IRptItemDetail Members

        public int Id { get; set; }

        public decimal? BaseSellingPrice { get; set; }

        public int? SellTaxCodeId { get; set; }

        public string SellingUnitOfMeasure { get; set; }

        public double? NumberItemsPerSellingUnit { get; set; }

        public decimal StandardCost { get; set; }

        #endregion
    }
}
