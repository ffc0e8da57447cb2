/*
 * Referral source lookup row with an id and a description. It implements both same-named
 * IRptReferralSource interfaces for the two report layers.
 */
using System;
using VALNEVIK.Huxley.API.Entities.ImportExport;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptReferralSource : VALNEVIK.Huxley.Report.API.Entities.IRptReferralSource, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptReferralSource
    {
        public string Description { get; set; }
        public int Id { get; set; }
    }    
}
