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

        /// <summary>
        /// True for a non-empty string of digits only.
        /// </summary>
        public static bool IsDigit(string value)
        {
            return !string.IsNullOrEmpty(value) && value.All(char.IsDigit);
        }

        /// <summary>
        /// The given line (from 1) of a text of several lines, or an empty string past its end.
        /// </summary>
        public static string GetLineFromMultiLineString(string value, int lineNumber)
        {
            var lines = value.Split(new[] { "\r\n", "\n", "\r" }, System.StringSplitOptions.None);
            return lineNumber <= lines.Length ? lines[lineNumber - 1] : string.Empty;
        }
    }
}
