/*
 * Device and order lookups: by line, active-only, devices ready for activation, shipping details
 * and order by number. It also has one synchronous method that derives upgrade options.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface ICustomerService
    {
        Task<DeviceV2> GetDeviceByLineId(string lineId);
        Task<List<DeviceV2>> GetDevices();
        Task<DeviceV2> GetActiveDeviceByLineId(string lineId);
        Task<List<DeviceV2>> GetDevicesForActivation(bool hasManualDeliveryConfirmed, string orderNumber, bool ndel);
        /// <summary>
        /// Synchronous, unlike its neighbours. The eligibility status is nullable, so
        /// implementations must also handle a missing status.
        /// </summary>
        DeviceUpgradeOptions GetDeviceUpgradeOptions(bool isByod, bool isDevicePaidInFull, UpgradeEligibilityStatusType? upgradeEligibilityStatus);
        Task<OrderShippingDetails> GetShippingDetails(string orderNumber);
        Task<OrderDTO> GetOrderByOrderNumber(string orderNumber);
    }
}
