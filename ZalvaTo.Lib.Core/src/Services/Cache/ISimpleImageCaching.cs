/*
 * A keyed cache: Add stores a class instance with an expiry and an optional ETag, and Get reads it
 * back. Both take optional Json.NET settings.
 */
using System;

using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Services.Cache
{
    public interface ISimpleImageCaching
    {
        void Add<T>(string key, T data, TimeSpan expireIn, string eTag = null, JsonSerializerSettings jsonSerializationSettings = null) where T : class;
        T Get<T>(string key, JsonSerializerSettings jsonSettings = null);
        void ResetCache();
    }
}
