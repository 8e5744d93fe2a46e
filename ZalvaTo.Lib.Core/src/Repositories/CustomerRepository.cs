/*
 * Reads the customer's devices and shipping orders through the session cache, and serves
 * device-upgrade options from a list loaded once at construction. Device lists are cached per
 * active-status filter. The enum is turned into the text the client expects, and that text forms
 * both the request parameter and the cache key suffix, so InvalidateCache can rebuild every key by
 * walking the enum.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class CustomerRepository : ICustomerRepository
    {
        private const string DevicesKey = "DeviceRepository:Devices";
        private const string OrderShippedByNumberKey = "OrdersRepository:OrderShippedByNumber";

        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;
        /// <summary>
        /// Filled once from DeviceUpgradeConstants in the constructor and returned as the same list
        /// instance on every call. A caller that changes the list changes what later callers see.
        /// </summary>
        private List<DeviceUpgradeOptions> _deviceUpgradeOptions;

        public CustomerRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
            _deviceUpgradeOptions = DeviceUpgradeConstants.GetDeviceUpgradeOptions();
        }

        private string GetDevicesActiveStatusValue(GetDevicesActiveStatus activeStatus)
        {
            string status;
            switch (activeStatus)
            {
                case GetDevicesActiveStatus.All:
                    status = "ALL";
                    break;
                case GetDevicesActiveStatus.Active:
                    status = "ACTIVE";
                    break;
                case GetDevicesActiveStatus.Inactive:
                    status = "INACTIVE";
                    break;
                default:
                    // Any enum value without a case here throws. InvalidateCache loops over all
                    // enum values, so a member added without a case would make that loop throw as
                    // well.
                    throw new ArgumentException("Unexpected enum value", nameof(activeStatus));
            }
            return status;
        }

        public async Task<IList<DeviceV2>> GetDevices(GetDevicesActiveStatus activeStatus)
        {
            string activeStatusParameter = GetDevicesActiveStatusValue(activeStatus);

            IList<DeviceV2> devices = await _sessionCache.GetOrFetchObject(
                DevicesKey + "_" + activeStatusParameter,
                async () =>
                {
                    DeviceListV2DTO dto = await _appClient.GetDevices(true, activeStatusParameter);
                    return dto.Devices;
                },
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );

            return devices;
        }

        public List<DeviceUpgradeOptions> GetDeviceUpgradeOptions()
        {
            return _deviceUpgradeOptions;
        }

        public Task<OrderDTO> GetShippingOrderByOrderNumber(string orderNumber)
        {
            return _sessionCache.GetOrFetchObject(
                OrderShippedByNumberKey + "_" + orderNumber,
                async () => await _appClient.GetShippingOrderByOrderNumber(orderNumber),
                _sessionCache.CreateShortExpirationOffset?.Invoke()
            );
        }

        public void InvalidateCache()
        {
            foreach (GetDevicesActiveStatus activeStatus in Enum.GetValues(typeof(GetDevicesActiveStatus)))
            {
                _sessionCache.Delete<IList<DeviceV2>>(DevicesKey + "_" + GetDevicesActiveStatusValue(activeStatus));
            }
        }
    }
}
