using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory.Items;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One item's sales of one month; a month with none has zeros.
    /// </summary>
    [Serializable]
    public class RptItemRegister : IRptItemRegister
    {
        public int ItemId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public decimal SoldAmount { get; set; }
        public decimal SoldUnits { get; set; }
        public decimal CostOfSales { get; set; }
    }
}
