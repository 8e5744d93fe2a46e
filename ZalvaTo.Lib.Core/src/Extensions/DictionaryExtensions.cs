using System;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class DictionaryExtensions
    {
        private const string ParamName = "Collection is null";
        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="S"></typeparam>
        /// <param name="source">The source.</param>
        /// <param name="collection">The collection.</param>
        /// <exception cref="System.ArgumentNullException">Collection is null</exception>
        /// <exception cref="System.InvalidOperationException">Key already exists</exception>
        public static void AddRange<T, S>(this Dictionary<T, S> source, Dictionary<T, S> collection)
        {
            if (collection == null)
            {
                // source itself is not checked. It is first used on the first item, so a null
                // source with an empty collection returns without error.
                throw new ArgumentNullException(ParamName);
            }

            foreach (var item in collection)
            {
                // Items before a duplicate stay added, so a throw can leave source partly merged.
                if (source.ContainsKey(item.Key))
                {
                    throw new InvalidOperationException("Key already exists");
                }
                else
                {
                    source.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Gets the value for a given key in the current Dictionary. If the Key
        /// is not found the value returned is the supplied fallback value.
        /// </summary>
        /// <typeparam name="TKey">Type of the Key.</typeparam>
        /// <typeparam name="TValue">Type of the Value.</typeparam>
        /// <param name="dictionary">Dictionary to search into.</param>
        /// <param name="key">Key to search for.</param>
        /// <param name="fallback">Fallback value in case the key is not found.</param>
        /// <returns>R object or null.</returns>
        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue fallback = default(TValue))
        {
            TValue value;
            // The fallback is returned only for a missing key. A key stored with a null or default
            // value returns that value.
            return !dictionary.TryGetValue(key, out value) ? fallback : value;
        }
    }
}
