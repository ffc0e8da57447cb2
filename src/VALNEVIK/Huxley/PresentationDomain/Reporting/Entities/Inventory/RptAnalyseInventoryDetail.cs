using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One sale or purchase order line of an item, in its selling or buying units.
    /// </summary>
    [Serializable]
    public class RptAnalyseInventoryDetail : IRptAnalyseInventoryDetail
    {
        public decimal BuyingUnits { get; set; }
        public decimal SellingUnits { get; set; }
        public double OnOrder { get; set; }
        public double Committed { get; set; }
    }
}
