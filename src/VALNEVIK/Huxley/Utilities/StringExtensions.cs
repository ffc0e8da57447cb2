namespace VALNEVIK.Huxley.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// A null, empty or white-space string gives the default value.
        /// </summary>
        public static string DefaultWhenBlank(this string value, string defaultValue)
        {
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }
    }
}
