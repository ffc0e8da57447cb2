/*
 * Holds the custom list definitions, list values and field labels on their own: the same three
 * collections that RptComposite carries beside its records.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptCustomValues : IRptCustomValues
    {
        public IEnumerable<IRptCustomList> CustomLists { get; set; }
        public IEnumerable<IRptCustomListValue> CustomListValues { get; set; }
        public IEnumerable<IRptCustomField> CustomFields { get; set; }
    }
}
