/*
 * Event arguments that name which kind of cache refresh occurred; the type is fixed when
 * constructed.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Events
{
    using System;

    public class CacheRefreshEventArgs : EventArgs
    {
        public CacheRefreshEventArgs(CacheRefreshType type)
        {
            Type = type;
        }

        public CacheRefreshType Type { get; private set; }
    }
}
