/*
 * Custom field label for reports, identified by field type and index. One class satisfies two
 * same-named interfaces from different namespaces, so both report layers can use the same object.
 */
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCustomField : VALNEVIK.Huxley.Report.API.Entities.IRptCustomField, VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCustomField
    {
        public CustomFieldType FieldType { get; set; }
        public int FieldIndex { get; set; }
        public string Label { get; set; }
    }    
}
