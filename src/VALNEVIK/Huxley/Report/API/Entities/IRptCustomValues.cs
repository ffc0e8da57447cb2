/*
 * Bundles custom lists, their values and custom fields; the values carry the same type and index
 * keys as the lists.
 */
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    public interface IRptCustomValues
    {
        IEnumerable<IRptCustomList> CustomLists { get; }
        IEnumerable<IRptCustomListValue> CustomListValues { get; }
        IEnumerable<IRptCustomField> CustomFields { get; }
    }
}
