/*
 * Generic report result that holds record rows of type T together with the custom list
 * definitions, custom list values and custom field labels that go with them, all stored as
 * enumerables.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Report.API.Entities;

namespace VALNEVIK.Huxley.Report.Services.Entities
{
    [Serializable]
    public class RptComposite<T> : IRptComposite<T>
    {
        public IEnumerable<T> Records { get; set; }
        public IEnumerable<IRptCustomList> CustomLists { get; set; }
        public IEnumerable<IRptCustomListValue> CustomListValues { get; set; }
        public IEnumerable<IRptCustomField> CustomFields { get; set; }
    }
}
