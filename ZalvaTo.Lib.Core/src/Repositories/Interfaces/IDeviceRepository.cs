/*
 * Contract for getting the device list asynchronously, getting the upgrade options synchronously,
 * and clearing the cached devices.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Constants;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IDeviceRepository
    {
        Task<IList<Device>> GetDevices();
        List<DeviceUpgradeOptions> GetDeviceUpgradeOptions();
        void InvalidateCache();
    }
}
