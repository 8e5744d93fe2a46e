/*
 * Fetches TDCS config before and after authentication. The post-auth call takes the same six
 * arguments plus an account guid and a partner type.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface ITDCSRepository
    {
        Task<TDCSConfig> GetTDCSPreAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey);
        Task<TDCSConfig> GetTDCSPostAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey, string accountGuid, string partnerType);
    }
}
