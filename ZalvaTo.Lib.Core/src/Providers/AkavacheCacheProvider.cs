/*
 * Adapts Akavache's observable cache to a synchronous interface. Every method but GetOrFetchObject
 * blocks with Wait() until the store finishes, so the write or delete is done when the call
 * returns, and a store error is rethrown there.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Akavache;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.Providers
{
    /// <summary>
    /// ICacheProvider over one Akavache store. A missing or expired key reads as default(T).
    /// </summary>
    public class AkavacheCacheProvider : ICacheProvider
    {
        private readonly IBlobCache _blobCache;

        public Func<DateTimeOffset?> CreateDefaultExpirationOffset { get; set; }
        public Func<DateTimeOffset?> CreateShortExpirationOffset { get; set; }
        public Func<DateTimeOffset?> ThreeDayExpirationOffset { get; set; }

        public AkavacheCacheProvider(IBlobCache blobCache)
        {
            _blobCache = blobCache;
        }

        public void InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            _blobCache.InsertObject(key, value, absoluteExpiration).Wait();
        }

        public void DeleteAll()
        {
            // InvalidateAll empties the whole store, while the generic DeleteAll removes only
            // entries stored as type T.
            _blobCache.InvalidateAll().Wait();
        }

        public void DeleteAll<T>()
        {
            _blobCache.InvalidateAllObjects<T>().Wait();
        }

        public void Delete<T>(string key)
        {
            _blobCache.InvalidateObject<T>(key).Wait();
        }

        public T GetObject<T>(string key)
        {
            // Akavache reports a missing or expired key with KeyNotFoundException; Catch maps just
            // that to default(T), so other errors still surface from Wait.
            return _blobCache.GetObject<T>(key)
                .Catch<T, KeyNotFoundException>(_ => Observable.Return(default(T)))
                .Wait();
        }

        public Task<T> GetOrFetchObject<T>(String key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null)
        {
            // Stays asynchronous: fetchFunc runs only when the key is missing or expired, and its
            // result is stored with absoluteExpiration.
            return _blobCache.GetOrFetchObject(key, fetchFunc, absoluteExpiration).ToTask();
        }
    }
}
