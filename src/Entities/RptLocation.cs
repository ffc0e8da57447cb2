/*
 * Location lookup row with an id, identifier and name. It implements both same-named IRptLocation
 * interfaces, so either report layer can use it.
 */
using System;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Locations;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptLocation : VALNEVIK.Huxley.Report.API.Entities.IRptLocation, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Locations.IRptLocation
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
    }    
}
