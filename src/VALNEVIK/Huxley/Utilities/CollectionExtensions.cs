using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// The items as a list; a null sequence gives an empty list.
        /// </summary>
        public static List<T> ToListWithCheck<T>(this IEnumerable<T> items)
        {
            return items == null ? new List<T>() : new List<T>(items);
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// The value under the key, or the type's default when the key is not there.
        /// </summary>
        public static TValue GetValueElseDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }

        /// <summary>
        /// The value under the key, or the given value when the key is not there.
        /// </summary>
        public static TValue GetValueOr<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue otherwise)
        {
            return dictionary.TryGetValue(key, out var value) ? value : otherwise;
        }
    }
}
