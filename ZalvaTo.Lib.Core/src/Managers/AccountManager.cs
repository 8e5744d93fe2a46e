/*
 * Stores account and session facts for the signed-in user in the persisted cache supplied by the
 * cache manager. Every cached property reads and writes a single entry under its own fixed string
 * key, so any instance built from the same cache manager sees the same values. A property keeps
 * nothing in this object except the cache reference, so each read goes back to the cache. The
 * exception is AccountHandler, which lives only on this instance and is not persisted.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    public class AccountManager : IAccountManager
    {
        /// <summary>
        /// Each key names one cache entry. Changing a key string means the properties stop reading
        /// values already stored under the old string.
        /// </summary>
        private const string HasAcceptedTermsAndConditionsKey = "AccountManager:HasAcceptedTermsAndConditionsKey";
        private const string DisplayNameKey = "AccountManager:DisplayName";
        private const string AccountNumberKey = "AccountManager:AccountNumber";
        private const string MobileAccountNumberKey = "AccountManager:MobileAccountNumber";
        private const string PagesUnderMaintenanceKey = "AccountManager:PagesUnderMaintenance";
        private const string AccountStatusKey = "AccountManager:AccountStatus";
        /// <summary>
        /// Holds the manager's PersistedCache, not a session-scoped cache, despite its name.
        /// </summary>
        private readonly ICacheProvider _sessionCache;

        public AccountManager(ICacheManager cacheManager)
        {
            // The cache is captured once here, so later changes to cacheManager.PersistedCache do
            // not affect this instance.
            _sessionCache = cacheManager.PersistedCache;
        }

        public bool HasAcceptedTermsAndConditions
        {
            get => _sessionCache.GetObject<bool>(HasAcceptedTermsAndConditionsKey);
            set => _sessionCache.InsertObject(HasAcceptedTermsAndConditionsKey, value);
        }

        public string DisplayName
        {
            get => _sessionCache.GetObject<string>(DisplayNameKey);
            set => _sessionCache.InsertObject(DisplayNameKey, value);
        }

        public string AccountNumber
        {
            get => _sessionCache.GetObject<string>(AccountNumberKey);
            set => _sessionCache.InsertObject(AccountNumberKey, value);
        }

        public string MobileAccountNumber
        {
            get => _sessionCache.GetObject<string>(MobileAccountNumberKey);
            set => _sessionCache.InsertObject(MobileAccountNumberKey, value);
        }

        public List<PagesUnderMaintenance> PagesUnderMaintenance
        {
            get => _sessionCache.GetObject<List<PagesUnderMaintenance>>(PagesUnderMaintenanceKey);
            // Stores the whole list under one key, so changing the list in place does not reach
            // the cache until it is assigned again.
            set => _sessionCache.InsertObject<List<PagesUnderMaintenance>>(PagesUnderMaintenanceKey, value);
        }

        public AccountStatus AccountStatus
        {
            get => _sessionCache.GetObject<AccountStatus>(AccountStatusKey);
            set => _sessionCache.InsertObject(AccountStatusKey, value);
        }

        /// <summary>
        /// Plain auto-property with no cache behind it, so its value is lost when this instance
        /// goes away.
        /// </summary>
        public IAccountHandler AccountHandler { get; set; }
    }
}
