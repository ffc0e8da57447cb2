using System.Collections.Generic;

namespace VALNEVIK.Huxley.Report.API.Entities
{
    /// <summary>
    /// Report records with the custom list and field definitions that label them.
    /// </summary>
    public interface IRptComposite<T>
    {
        IEnumerable<T> Records { get; }
    }
}
