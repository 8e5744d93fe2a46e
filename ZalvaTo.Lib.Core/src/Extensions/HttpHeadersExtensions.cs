/*
 * Reads and replaces single header values. UpdateHeader calls GetHeaderValue first and rewrites
 * the header only when the first stored value differs from the new one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;


namespace ZalvaTo.Lib.Core.Extensions
{
    public static class HttpHeadersExtensions
    {
        /// <summary>
        /// Returns null for a null or empty key, or when the header is absent. When a header has
        /// several values, only the first is returned.
        /// </summary>
        public static string GetHeaderValue(this HttpHeaders headers, string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;

            IEnumerable<string> values;
            if (headers.TryGetValues(key, out values))
                return values.FirstOrDefault();
            return null;
        }

        /// <summary>
        /// The comparison uses only the first value, so a header holding "a" and "b" matches a new
        /// value of "a" and is left as it is.
        /// </summary>
        public static void UpdateHeader(this HttpHeaders headers, string key, string newValue)
        {
            if (headers.GetHeaderValue(key) != newValue)
            {
                // Remove clears every value under the key, so the added value becomes the only
                // one. TryAddWithoutValidation skips the header format checks.
                headers.Remove(key);
                headers.TryAddWithoutValidation(key, newValue);
            }
        }
    }
}
