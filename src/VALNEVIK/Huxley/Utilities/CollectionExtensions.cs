using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.Utilities
{
    public static class CollectionExtensions
    {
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
