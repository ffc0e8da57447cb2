using System;
using System.Linq;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.Report.Services.FilterProperties
{
    /// <summary>
    /// Filters for the item sale summary: the items and customers, and how the rows are grouped.
    /// </summary>
    public class RptItemSaleSummaryFilterProperties : RptBaseFilterProperties<IRptItemSaleSummary, RfItemSaleSummaryFilterProperties>
    {
        /// <summary>
        /// Whether an item's sales to a customer are totalled per location or over all locations.
        /// </summary>
        public enum ItemGroupBy
        {
            CustomerAndLocation,
            CustomerOnly
        }

        public RptItemSaleSummaryFilterProperties(RfItemSaleSummaryFilterProperties properties) : base(properties)
        {
        }

        /// <summary>
        /// A null or empty item or customer list lets every row through.
        /// </summary>
        public override Func<IRptItemSaleSummary, bool> FilterExpression
        {
            get
            {
                var predicate = PredicateBuilder.True<IRptItemSaleSummary>();

                if (Properties != null)
                {
                    if (Properties.ItemFilters != null && Properties.ItemFilters.Any())
                        predicate = predicate.And(t => t.ItemId.HasValue && Properties.ItemFilters.Contains(t.ItemId.Value));
                    if (Properties.CustomerFilters != null && Properties.CustomerFilters.Any())
                        predicate = predicate.And(t => t.CustomerId.HasValue && Properties.CustomerFilters.Contains(t.CustomerId.Value));
                }

                return predicate.Compile();
            }
        }
    }
}
