/*
 * Shipping method lookup row with an id and a description. It implements both same-named
 * IRptShippingMethod interfaces for the two report layers.
 */
using System;
using VALNEVIK.Huxley.API.Entities.ImportExport;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptShippingMethod : VALNEVIK.Huxley.Report.API.Entities.IRptShippingMethod, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptShippingMethod
    {
        public string Description { get; set; }
        public int Id { get; set; }
    }    
}
