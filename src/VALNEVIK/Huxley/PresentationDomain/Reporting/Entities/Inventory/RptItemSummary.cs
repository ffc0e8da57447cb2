using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    [Serializable]
    public class RptItemSummary : IRptItemSummary
    {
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
    }
}
