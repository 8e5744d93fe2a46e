/*
 * Contract for device lookups filtered by line and active state, plus choosing upgrade guidance
 * from the BYOD, paid-off and eligibility inputs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IDeviceService
    {
        Task<Device> GetDeviceByLineId(string lineId, bool active = true);
        Task<List<Device>> GetDevices(bool active = true);
        DeviceUpgradeOptions GetDeviceUpgradeOptions(bool isByod, bool isDevicePaidInFull, UpgradeEligibilityStatusType? upgradeEligibilityStatus);
    }
}
