using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.Utilities.Collections
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items in pages of at most size items, in order.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> items, int size)
        {
            return items.Select((item, index) => new { item, index }).GroupBy(x => x.index / size, x => x.item);
        }
    }
}
