/*
 * One value of a custom list, keyed by the list's type and index.
 */
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptCustomListValue
    {
        CustomListType ListType { get; }
        int ListIndex { get; }
        string Value { get; }
    }
}
