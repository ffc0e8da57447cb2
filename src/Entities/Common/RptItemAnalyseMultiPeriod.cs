/*
 * Serializable entity that pairs a fixed integer Id, set once by the constructor, with an item
 * summary assigned later through a public setter.
 */
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.Report.Services.Entities.Common
{
    [Serializable]
    public class RptItemAnalyseMultiPeriod : IEntity
    {
        public RptItemAnalyseMultiPeriod(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public IRptItemSummary ItemSummary { get; set; }
    }
}
