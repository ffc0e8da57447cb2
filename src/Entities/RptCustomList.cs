/*
 * Custom list label keyed by list type and index. It implements both same-named IRptCustomList
 * interfaces, so one object serves both report layers.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCustomList : VALNEVIK.Huxley.Report.API.Entities.IRptCustomList, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCustomList
    {
        public CustomListType ListType { get; set; }
        public int ListIndex { get; set; }
        public string Label { get; set; }
    }
}
