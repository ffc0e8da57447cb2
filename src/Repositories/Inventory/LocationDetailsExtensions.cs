/*
 * Sets the combined location value on inventory summary rows. The location ids of the summaries
 * are read in one repository call and indexed by location id. ModifyValue then runs the lambda
 * over the summaries, which builds each row's Location from the matching id, identifier and name
 * through CombineExtensions.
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
    internal static class LocationDetailsExtensions {
        internal static IEnumerable<RptAnalyseInventorySummary> ExtendLocationDetails(
            this IEnumerable<RptAnalyseInventorySummary> summaries, IIRepository repository ) {
            var distinctLocationIds = summaries.Select( s => s.LocationId ).ToList();

            // ToDictionary throws if the read returns a location id twice.
            var locationDetailSummaries = repository.Location.Read_LocationDetails( distinctLocationIds ).ToDictionary( a => a.LocationId, a => a );

            return summaries.ModifyValue( ( _key, _value ) => {
                // The indexer throws KeyNotFoundException when no details came back for the row's
                // location id.
                var locationDetail = locationDetailSummaries[_value.LocationId];

                _value.Location = CombineExtensions.ConstructLocation( locationDetail.LocationId, locationDetail.LocationIdentifier,
                    locationDetail.LocationName );

                return _value;
            } );
        }
    }
}
