/*
 * Extension helpers over dictionaries and sequences: a lookup with a fallback, an emptiness test,
 * string joining, wrapping one item as a sequence, a random pick and a bracketed listing for logs.
 */
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public static class CollectionExtension
    {
        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            // A missing key gives defaultValue, which is default(TValue) unless the caller passes
            // one; TryGetValue only reads, so the dictionary is left as it was.
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        public static string Join(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values.ToArray());
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// One element picked with the engine's random numbers; the default value when empty.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> source)
        {
            var items = source.ToList();
            // The int overload of Range excludes its upper bound, so with 3 items the index is 0,
            // 1 or 2.
            return items.Count == 0 ? default(T) : items[UnityEngine.Random.Range(0, items.Count)];
        }

        public static string ToDebugString<T>(this IEnumerable<T> source)
        {
            return "[" + string.Join(", ", source.Select(item => item == null ? "null" : item.ToString()).ToArray()) + "]";
        }
    }
}
