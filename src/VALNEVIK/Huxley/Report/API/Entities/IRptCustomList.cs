/*
 * Read-only label for one custom list, keyed by its list type and index.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptCustomList
    {
        CustomListType ListType { get; }
        int ListIndex { get; }
        string Label { get; }
    }
}
