/*
 * Requests a cache refresh for a CacheRefreshType, optionally with an id and a flag that a screen
 * was dismissed.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface ICacheRefreshHandler
    {
        void TriggerCacheRefresh(CacheRefreshType type, string id = null, bool isScreenDismissed = false);
    }
}
