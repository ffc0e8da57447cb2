using System;
using System.Linq;

namespace VALNEVIK.Huxley.Utilities
{
    /// <summary>
    /// Compares identifiers with a bound: two numbers by their value, anything else as text without
    /// regard to case; an empty identifier comes before every bound.
    /// </summary>
    public class IDComparer
    {
        private readonly string _bound;

        public IDComparer(string bound)
        {
            _bound = bound;
        }

        /// <summary>
        /// Below zero when the identifier comes before the bound, zero when equal, above when after.
        /// </summary>
        public int CompareTo(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return -1;
            }
            return StringUtility.IsDigit(identifier) && StringUtility.IsDigit(_bound)
                ? decimal.Parse(identifier).CompareTo(decimal.Parse(_bound))
                : string.Compare(identifier, _bound, StringComparison.OrdinalIgnoreCase);
        }
    }
}
