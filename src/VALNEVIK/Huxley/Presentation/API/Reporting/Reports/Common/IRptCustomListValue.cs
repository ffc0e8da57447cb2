/*
 * One custom list value, placed by its list type and list index.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptCustomListValue
    {
        CustomListType ListType { get; }
        int ListIndex { get; }
        string Value { get; }
    }
}
