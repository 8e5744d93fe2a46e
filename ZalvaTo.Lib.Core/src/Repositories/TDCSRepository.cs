/*
 * Fetches dynamic configuration before and after authentication from the app client, and keeps
 * each result in the session cache with a short expiration.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class TDCSRepository : ITDCSRepository
    {
        /// <summary>
        /// Both dependencies are resolved from DependencyContainer when the repository is
        /// constructed.
        /// </summary>
        private readonly IAppClient _appClient = DependencyContainer.Get<IAppClient>();
        private readonly ICacheProvider _sessionCache = DependencyContainer.Get<ICacheManager>().SessionCache;

        private const string DynamicConfigurationKey = "DynamicConfigurationManager:DynamicConfigurationKey";
        private const string DynamicConfigurationPostAuthKey = "DynamicConfigurationManager:DynamicConfigurationPostAuthKey";

        /// <summary>
        /// The cache key is fixed and holds none of the arguments, so while an entry lives it is
        /// returned whatever client, device, version or key values are passed.
        /// </summary>
        public Task<TDCSConfig> GetTDCSPreAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey)
        {
            return _sessionCache.GetOrFetchObject(
                DynamicConfigurationKey,
                async () => await _appClient.GetTDCSConfig(clientType, deviceId, appVersion, osName, osVersion, apiKey),
                _sessionCache.CreateShortExpirationOffset?.Invoke()
            );
        }

        /// <summary>
        /// Cached under its own key, apart from the pre-auth entry; the account and partner
        /// arguments are likewise left out of the key.
        /// </summary>
        public Task<TDCSConfig> GetTDCSPostAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey, string accountGuid, string partnerType)
        {
            return _sessionCache.GetOrFetchObject(
                DynamicConfigurationPostAuthKey,
                async () => await _appClient.PostAuthTDCSConfig(clientType, deviceId, appVersion, osName, osVersion, apiKey, accountGuid, partnerType),
                _sessionCache.CreateShortExpirationOffset?.Invoke()
            );
        }
    }
}
