/*
 * Exposes a persisted cache provider and a session cache provider. It also declares a CacheRefresh
 * event and an OnCacheRefresh method that takes a refresh type and an optional id, defaulting to
 * null.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Events;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface ICacheManager
	{
        ICacheProvider PersistedCache { get; }
        ICacheProvider SessionCache { get; }
        event EventHandler<CacheRefreshEventArgs> CacheRefresh;
        void OnCacheRefresh(CacheRefreshType type, string id = null);
    }
}
