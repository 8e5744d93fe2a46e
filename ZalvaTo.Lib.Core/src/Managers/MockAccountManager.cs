/*
 * Stores two debug switches as booleans in the session cache, each under its own key, so every
 * read and write goes straight through the cache rather than a field.
 */
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    public class MockAccountManager : IMockAccountManager
    {
        private const string ConnectionManagerForceDisplayKey = "MockAccountManager:ConnectionManagerForceDisplayKey";
        private const string DynamicFeedbackForceHideKey = "MockAccountManager:DynamicFeedbackForceHideKey";

        private readonly ICacheProvider _sessionCache;

        public MockAccountManager(ICacheManager cacheManager)
        {
            // Only the session cache is kept; the values live as long as that cache holds them.
            _sessionCache = cacheManager.SessionCache;
        }

        public bool ConnectionManagerForceDisplay
        {
            get => _sessionCache.GetObject<bool>(ConnectionManagerForceDisplayKey);
            set => _sessionCache.InsertObject(ConnectionManagerForceDisplayKey, value);
        }

        public bool DynamicFeedbackForceHide
        {
            get => _sessionCache.GetObject<bool>(DynamicFeedbackForceHideKey);
            set => _sessionCache.InsertObject(DynamicFeedbackForceHideKey, value);
        }
    }
}
