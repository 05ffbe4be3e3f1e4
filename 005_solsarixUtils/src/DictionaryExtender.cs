/*
 * Dictionary helpers: reverse lookup by swapping keys and values, lookup with a caller-chosen
 * fallback, a read-only wrapper and a plain Dictionary copy.
 */
using System.Collections.Generic;
using System.Linq;

namespace solsarix.Utils
{
    public static class DictionaryExtender
    {
        /// <summary>
        /// Values become keys, so duplicate values make ToDictionary throw ArgumentException and a
        /// null value throws ArgumentNullException.
        /// </summary>
        public static IDictionary<TValue, TKey> SwapKeysAndValues<TKey, TValue>(this IDictionary<TKey, TValue> dict) =>
            dict.ToDictionary(x => x.Value, x => x.Key);

        /// <summary>
        /// Builds the whole swapped dictionary on each call, so every lookup costs a full pass, and
        /// the duplicate-value rule above applies.
        /// </summary>
        public static bool TryGetKey<TKey, TValue>(this IDictionary<TKey, TValue> dict, TValue value, out TKey key) =>
            dict.SwapKeysAndValues().TryGetValue(value, out key);

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue overridableDefault = default(TValue))
        {
            TValue value;
            return dict.TryGetValue(key, out value) ? value : overridableDefault;
        }

        /// <summary>
        /// Wraps rather than copies: later changes to dict show through the read-only view.
        /// </summary>
        public static IReadOnlyDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this IDictionary<TKey, TValue> dict) =>
            new System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>(dict);

        /// <summary>
        /// Resolves to Enumerable.ToDictionary with key and value selectors, giving a new
        /// independent Dictionary.
        /// </summary>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>
            (this IDictionary<TKey, TValue> dict) =>
            dict.ToDictionary(x => x.Key, x => x.Value);
    }
}
