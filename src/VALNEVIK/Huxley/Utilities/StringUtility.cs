using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Utilities
{
    public static class StringUtility
    {
        /// <summary>
        /// Each value written with the format, joined with the separator.
        /// </summary>
        public static string ConvertToString(IEnumerable<string> values, string separator, string format)
        {
            return string.Join(separator, values.Select(v => string.Format(format, v)));
        }
    }
}
