// Stands in for Akavache: in-memory blob caches keeping JSON-serialized objects with their absolute expiry.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Akavache
{
    public interface IBlobCache : IDisposable
    {
        IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null);
        /// <summary>Fails with KeyNotFoundException when the key is missing or expired.</summary>
        IObservable<T> GetObject<T>(string key);
        IObservable<T> GetOrFetchObject<T>(string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null);
        IObservable<Unit> InvalidateObject<T>(string key);
        IObservable<Unit> InvalidateAllObjects<T>();
        IObservable<Unit> InvalidateAll();
    }

    public interface ISecureBlobCache : IBlobCache { }

    public class InMemoryBlobCache : ISecureBlobCache
    {
        private class Entry
        {
            public string Json;
            public Type Type;
            public DateTimeOffset? Expiration;
        }

        private readonly ConcurrentDictionary<string, Entry> _entries = new ConcurrentDictionary<string, Entry>();

        private static JsonSerializerSettings Settings => new JsonSerializerSettings
        {
            DateTimeZoneHandling = BlobCache.ForcedDateTimeKind == DateTimeKind.Utc ? DateTimeZoneHandling.Utc
                : BlobCache.ForcedDateTimeKind == DateTimeKind.Local ? DateTimeZoneHandling.Local
                : BlobCache.ForcedDateTimeKind == DateTimeKind.Unspecified ? DateTimeZoneHandling.Unspecified
                : DateTimeZoneHandling.RoundtripKind
        };

        public IObservable<Unit> InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            _entries[key] = new Entry { Json = JsonConvert.SerializeObject(value, Settings), Type = typeof(T), Expiration = absoluteExpiration };
            return Observable.Return(Unit.Default);
        }

        public IObservable<T> GetObject<T>(string key)
        {
            if (!_entries.TryGetValue(key, out var entry))
            {
                return Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
            }
            if (entry.Expiration.HasValue && entry.Expiration.Value <= DateTimeOffset.Now)
            {
                ((ICollection<KeyValuePair<string, Entry>>)_entries).Remove(new KeyValuePair<string, Entry>(key, entry));
                return Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' has expired."));
            }
            return Observable.Return(JsonConvert.DeserializeObject<T>(entry.Json, Settings));
        }

        public IObservable<T> GetOrFetchObject<T>(string key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null) =>
            GetObject<T>(key).Catch<T, KeyNotFoundException>(_ => Observable.FromAsync(fetchFunc)
                .SelectMany(value => InsertObject(key, value, absoluteExpiration).Select(__ => value)));

        public IObservable<Unit> InvalidateObject<T>(string key)
        {
            _entries.TryRemove(key, out _);
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAllObjects<T>()
        {
            foreach (var pair in _entries.Where(p => typeof(T).IsAssignableFrom(p.Value.Type)).ToList())
            {
                _entries.TryRemove(pair.Key, out _);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> InvalidateAll()
        {
            _entries.Clear();
            return Observable.Return(Unit.Default);
        }

        public void Dispose() { }
    }

    public static class BlobCache
    {
        private static readonly Lazy<IBlobCache> _userAccount = new Lazy<IBlobCache>(() => new InMemoryBlobCache());
        private static readonly Lazy<ISecureBlobCache> _secure = new Lazy<ISecureBlobCache>(() => new InMemoryBlobCache());

        public static string ApplicationName { get; set; }
        public static DateTimeKind? ForcedDateTimeKind { get; set; }
        public static IBlobCache UserAccount => _userAccount.Value;
        public static ISecureBlobCache Secure => _secure.Value;

        /// <summary>Nothing to flush: the in-memory entries stay for the process.</summary>
        public static Task Shutdown() => Task.CompletedTask;
    }
}

namespace Akavache.Sqlite3
{
    public class SQLitePersistentBlobCache { }
}
