/*
 * A single value of a custom list, keyed by list type and index in the same way as RptCustomList.
 * It implements both same-named IRptCustomListValue interfaces.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCustomListValue : VALNEVIK.Huxley.Report.API.Entities.IRptCustomListValue, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCustomListValue
    {
        public CustomListType ListType { get; set; }
        public int ListIndex { get; set; }
        public string Value { get; set; }
    }
}
