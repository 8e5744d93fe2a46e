using System;
using System.Collections.Concurrent;

using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Services.Cache
{
    /// <summary>
    /// Keeps entries in memory as JSON with their expiry and eTag. An expired entry reads as
    /// default(T), as a missing one does.
    /// </summary>
    public class SimpleImageCachingService : ISimpleImageCaching
    {
        private readonly ConcurrentDictionary<string, (string Json, DateTime ExpiresAt, string ETag)> _entries =
            new ConcurrentDictionary<string, (string Json, DateTime ExpiresAt, string ETag)>();

        public void Add<T>(string key, T data, TimeSpan expireIn, string eTag = null, JsonSerializerSettings jsonSerializationSettings = null) where T : class
        {
            // TimeSpan.MaxValue overflows a DateTime, so a long lifetime is kept as never expiring.
            var expiresAt = expireIn >= DateTime.MaxValue - DateTime.UtcNow ? DateTime.MaxValue : DateTime.UtcNow + expireIn;
            _entries[key] = (JsonConvert.SerializeObject(data, jsonSerializationSettings), expiresAt, eTag);
        }

        public T Get<T>(string key, JsonSerializerSettings jsonSettings = null)
        {
            if (key == null || !_entries.TryGetValue(key, out var entry) || GetState(entry.ExpiresAt) != SimpleImageCachingState.Active)
            {
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(entry.Json, jsonSettings);
        }

        public void ResetCache()
        {
            _entries.Clear();
        }

        private static SimpleImageCachingState GetState(DateTime expiresAt)
        {
            return expiresAt > DateTime.UtcNow ? SimpleImageCachingState.Active : SimpleImageCachingState.Expired;
        }
    }
}
