/*
 * Cache storage with typed insert, get and delete by key, and bulk deletes for everything or for
 * one type. A get-or-fetch call takes an asynchronous fetch function.
 */
using System;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface ICacheProvider
    {
        /// <summary>
        /// Expiration presets are settable factory functions returning a nullable offset, not fixed
        /// values.
        /// </summary>
        Func<DateTimeOffset?> CreateDefaultExpirationOffset { get; set; }
        Func<DateTimeOffset?> CreateShortExpirationOffset { get; set; }
        Func<DateTimeOffset?> ThreeDayExpirationOffset { get; set; }
        /// <summary>
        /// absoluteExpiration defaults to null on both InsertObject and GetOrFetchObject.
        /// </summary>
        void InsertObject<T>(string key, T value, DateTimeOffset? absoluteExpiration = null);
        void DeleteAll();
        void DeleteAll<T>();
        void Delete<T>(string key);
        T GetObject<T>(string key);
        Task<T> GetOrFetchObject<T>(String key, Func<Task<T>> fetchFunc, DateTimeOffset? absoluteExpiration = null);
    }
}
