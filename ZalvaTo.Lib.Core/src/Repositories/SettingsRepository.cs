/*
 * Fronts the app client for account settings, marketing offers and contact verification, keeping
 * the fetched settings and offers in the session cache under fixed keys. Updates and verification
 * calls go straight to the client and leave the cached copies alone, so reads keep returning the
 * cached values until InvalidateCache deletes both keys. A session flag for switching off
 * contact-info verification is also kept in the session cache.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class SettingsRepository : ISettingsRepository
    {
        private const string AccountSettingsKey = "SettingsRepository:AccountSettings";
        private const string PhoneVerificationDisabledForSessionKey = "SettingsRepository:PhoneVerificationDisabledForSession";
        private const string MarketingSpecialOffersKey = "SettingsRepository:MarketingSpecialOffers";

        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;

        public SettingsRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
        }

        public Task<AccountSettings> GetAccountSettings()
        {
            // On a cache miss the delegate fetches from the client; a null
            // CreateDefaultExpirationOffset passes a null offset.
            return _sessionCache.GetOrFetchObject(AccountSettingsKey, async () => { return await _appClient.GetAccountSettings(); }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task UpdateAccountSettings(BaseAccountSettings accountSettings)
        {
            // Does not touch the cached AccountSettings entry.
            return _appClient.UpdateAccountSettings(accountSettings);
        }

        public Task SendVerificationCode(string contactGuid, string contactInfoMethodValue)
        {
            return _appClient.SendVerificationCode(contactGuid, contactInfoMethodValue);
        }

        public Task VerifyVerificationCode(string contactGuid, string verificationCode)
        {
            return _appClient.VerifyVerificationCode(contactGuid, verificationCode);
        }

        public Task<MarketingSpecialOffers> GetMarketingSpecialOffers()
        {
            return _sessionCache.GetOrFetchObject(MarketingSpecialOffersKey, async () => { return await _appClient.GetMarketingSpecialOffers(); }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task UpdateMarketingSpecialOffers(MarketingSpecialOffers marketingSpecialOffers)
        {
            return _appClient.UpdateMarketingSpecialOffers(marketingSpecialOffers);
        }

        /// <summary>
        /// Stored in the session cache under PhoneVerificationDisabledForSessionKey, so it lasts as
        /// long as that cache's entries and is read back through GetObject&lt;bool&gt;.
        /// </summary>
        public bool ContactInfoVerificationDisabledForSession
        {
            get
            {
                return _sessionCache.GetObject<bool>(PhoneVerificationDisabledForSessionKey);
            }
            set
            {
                _sessionCache.InsertObject<bool>(PhoneVerificationDisabledForSessionKey, value);
            }
        }

        /// <summary>
        /// Removes only the two fetched entries; the verification-disabled flag is kept.
        /// </summary>
        public void InvalidateCache()
        {
            _sessionCache.Delete<AccountSettings>(AccountSettingsKey);
            _sessionCache.Delete<MarketingSpecialOffers>(MarketingSpecialOffersKey);
        }
    }
}
