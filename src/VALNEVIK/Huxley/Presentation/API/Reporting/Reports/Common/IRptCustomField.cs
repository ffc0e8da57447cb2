/*
 * A custom field definition, giving its CustomFieldType, its index and its display label.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptCustomField
    {
        CustomFieldType FieldType { get; }
        int FieldIndex { get; }
        string Label { get; }
    }
}
