/*
 * Fetches the TDCS configuration. The post-auth call takes the same device and app details as the
 * pre-auth call, plus the account GUID and partner type.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface ITDCSService
    {
        Task<TDCSConfig> GetTDCSPreAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey);
        Task<TDCSConfig> GetTDCSPostAuthConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey, string accountGuid, string partnerType);
    }
}
