/*
 * A custom list definition, giving its CustomListType, its index and its display label.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common
{
    public interface IRptCustomList
    {
        CustomListType ListType { get; }
        int ListIndex { get; }
        string Label { get; }
    }
}
