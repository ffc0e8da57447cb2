/*
 * Read-only label for one custom field, keyed by its field type and index.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptCustomField
    {
        CustomFieldType FieldType { get; }
        int FieldIndex { get; }
        string Label { get; }
    }
}
