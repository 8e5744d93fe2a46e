using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    /// <summary>
    /// Profiles are kept in the persisted cache, per username, for three days.
    /// </summary>
    public class ProfileRepository : IProfileRepository
    {
        private readonly IAppClient _appClient;
        
        private readonly string TAG = typeof(ProfileRepository).Name;
        private const string ProfileKey = "ProfileRepository:ProfileUserName:{0}";

        /// <summary>
        /// Resolved from the container when the object is created, not injected.
        /// </summary>
        readonly ICacheProvider _persistedCache = DependencyContainer.Get<ICacheManager>().PersistedCache;

        public ProfileRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }

        public Task UpdateTermsAndConditions(bool hasAcceptedTermsAndConditions)
        {
            return _appClient.UpdateTermsAndConditions(hasAcceptedTermsAndConditions);
        }
        
        public async Task<Profile> GetProfile(string username)
        {
            var profileKeyByUsername = string.Format(ProfileKey, username);

            //remove inactive or not accepted t's and c's, if the profile is in cache
            HandleExistingCache(profileKeyByUsername);

            //fetch or return cache
            return await _persistedCache.GetOrFetchObject(profileKeyByUsername, async () =>
            {
                return await _appClient.GetProfile();
            }, _persistedCache.ThreeDayExpirationOffset?.Invoke());
        }

        private void HandleExistingCache(string profileKeyByUsername)
        {
            try
            {
                // When nothing is cached, the property access below throws. The catch logs it and
                // the fetch then proceeds normally.
                var cachedProfile = _persistedCache?.GetObject<Profile>(profileKeyByUsername);
                //if its active and accepted ok
                if (cachedProfile.AccountStatus == AccountStatus.Active && cachedProfile.TermsAndConditionsAccepted)
                {
                    return;
                }

                //remove the profile
                //since its not active or
                //has not accepted terms and conditions,
                //and it has been cached
                //may be an update to status
                //since cached
                InvalidateProfile();
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "Error on HandleExistingCache: ",ex);
            }
        }

        private void InvalidateProfile()
        {
            // Deletes every cached Profile, not just the one for this username.
            _persistedCache.DeleteAll<Profile>();
        }
    }
}
