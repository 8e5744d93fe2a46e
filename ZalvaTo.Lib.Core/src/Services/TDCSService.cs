/*
 * Fetches TDCS configuration from the repository in one of two forms. The pre-authentication
 * request identifies the client, device, app, OS and API key. The post-authentication request
 * sends the same values plus the account GUID and partner type.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class TDCSService : ITDCSService
    {
        private readonly ITDCSRepository _tdcsRepository = DependencyContainer.Get<ITDCSRepository>();

        public async Task<TDCSConfig> GetTDCSPreAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey)
        {
            return await _tdcsRepository.GetTDCSPreAuthConfig(clientType, deviceId, appVersion, osName, osVersion, apiKey);
        }

        /// <summary>
        /// The arguments are forwarded unchanged and in the same order, so a change to the
        /// repository signature needs the matching change here.
        /// </summary>
        public async Task<TDCSConfig> GetTDCSPostAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey, string accountGuid, string partnerType)
        {
            return await _tdcsRepository.GetTDCSPostAuthConfig(clientType, deviceId, appVersion, osName, osVersion, apiKey, accountGuid, partnerType);
        }
    }
}
