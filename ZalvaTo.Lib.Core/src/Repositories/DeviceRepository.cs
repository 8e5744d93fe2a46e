/*
 * Serves the account's devices through the session cache under one fixed key, with the app
 * client's GetDevices as the fetch source. It also hands out a list of upgrade options built once
 * at construction. InvalidateCache deletes the cached entry under that same key.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class DeviceRepository : IDeviceRepository
    {
        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;
        /// <summary>
        /// Built once in the constructor and returned by reference, so every caller of
        /// GetDeviceUpgradeOptions shares this same list instance.
        /// </summary>
        private List<DeviceUpgradeOptions> _deviceUpgradeOptions;

        private const string DevicesKey = "DeviceRepository:Devices";

        public DeviceRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            this._sessionCache = cacheManager.SessionCache;
            this._appClient = appClient;
            this._deviceUpgradeOptions = DeviceUpgradeConstants.GetDeviceUpgradeOptions();
        }

        public async Task<IList<Device>> GetDevices()
        {
            // The delegate unwraps the Devices collection from the client response. The expiration
            // argument is null when the cache has no CreateDefaultExpirationOffset factory.
            return await _sessionCache.GetOrFetchObject<IList<Device>>(DevicesKey,
                async () => (await _appClient.GetDevices()).Devices, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public List<DeviceUpgradeOptions> GetDeviceUpgradeOptions()
        {
            return _deviceUpgradeOptions;
        }

        public void InvalidateCache()
        {
            _sessionCache.Delete<List<Device>>(DevicesKey);
        }
    }
}
