/*
 * Fills item details and available quantity into inventory summary rows. The details of every item
 * id in the summaries are read in one repository call and indexed by item id. ModifyValue then
 * runs the lambda over the summaries, which writes the item number, name, description, active flag
 * and computed availability into each row.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.DataAccess.EntityClasses;
using VALNEVIK.Huxley.DataAccess.HelperClasses;
using VALNEVIK.Huxley.Global;
using VALNEVIK.Huxley.Packaging;
using VALNEVIK.Huxley.Packaging.Entities;
using VALNEVIK.Huxley.Packaging.Entities.Filters;
using VALNEVIK.Huxley.Packaging.Extensions;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Services.Presentation.Criteria.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Inventory;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Locations;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Orders;
using VALNEVIK.Huxley.Report.Services.Interfaces;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Log;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory {
    internal static class ItemDetailsExtensions {
        internal static IEnumerable<RptAnalyseInventorySummary> ExtendItemDetails(
            this IEnumerable<RptAnalyseInventorySummary> summaries, IIRepository repository ) {
            var distinctItemIds = summaries.Select( s => s.ItemId ).ToList();

            // ToDictionary throws if the read returns the same item id twice, so each item must
            // come back at most once.
            var itemDetailSummaries = repository.Items.Read_ItemDetails( distinctItemIds ).ToDictionary( a => a.ItemId, a => a );

            return summaries.ModifyValue( ( _key, _value ) => {
                // The indexer throws KeyNotFoundException when the read returned no details for
                // the row's item id.
                var itemDetail = itemDetailSummaries[_value.ItemId];
                // Available is on hand plus on order minus committed, e.g. 10 + 5 - 3 = 12. It
                // goes below zero when commitments exceed stock plus orders.
                var _available =_value.OnHand + _value.OnOrder - _value.Committed;

                _value.ItemNumber =  itemDetail.ItemNumber ;
                _value.ItemName = itemDetail.ItemName;
                _value.Available = _available;
                _value.ItemDescription = itemDetail.ItemDescription;
                _value.ItemIsActive = itemDetail.ItemIsActive;

                return _value;
            } );
        }
    }
}
