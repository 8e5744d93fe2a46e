/*
 * Provides customer data: devices filtered by active status and shipping orders by order number,
 * both asynchronous. Device upgrade options are returned synchronously, and one call invalidates
 * the cache.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public enum GetDevicesActiveStatus
    {
        All,
        Active,
        Inactive,
    }

    public interface ICustomerRepository
    {
        Task<IList<DeviceV2>> GetDevices(GetDevicesActiveStatus activeStatus);

        List<DeviceUpgradeOptions> GetDeviceUpgradeOptions();

        Task<OrderDTO> GetShippingOrderByOrderNumber(string orderNumber);

        void InvalidateCache();
    }
}
