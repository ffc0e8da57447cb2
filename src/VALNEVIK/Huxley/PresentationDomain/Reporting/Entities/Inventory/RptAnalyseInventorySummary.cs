/*
 * A plain serializable property bag holding one item's quantities at one location, with no logic
 * of its own.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Report.Services.Entities;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory
{
    /// <summary>
    /// One inventoried item at one location with its quantities.
    /// </summary>
    [Serializable]
    public class RptAnalyseInventorySummary : IRptAnalyseInventorySummary
    {
        public int ItemId { get; set; }
        public int LocationId { get; set; }
        /// <summary>
        /// Set separately from LocationId; nothing here checks that the two name the same location.
        /// </summary>
        public RptLocation Location { get; set; }
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public string ItemDescription { get; set; }
        public bool ItemIsActive { get; set; }
        public decimal OnHand { get; set; }
        public decimal OnOrder { get; set; }
        public decimal Committed { get; set; }
        /// <summary>
        /// Stored as given and not computed from OnHand, OnOrder and Committed, so whoever fills
        /// the row must keep them consistent.
        /// </summary>
        public decimal Available { get; set; }
    }
}
