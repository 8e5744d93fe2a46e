/*
 * Filters the repository's device list by line and active flag, and chooses upgrade guidance for
 * one device. The device methods await the repository on each call. Upgrade guidance is decided by
 * two fixed rules before falling back to the repository's option list.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Services
{
    public class DeviceService : IDeviceService
    {
        private readonly IDeviceRepository _deviceRepository;

        public DeviceService(IDeviceRepository deviceRepository)
        {
            _deviceRepository = deviceRepository;
        }

        public async Task<Device> GetDeviceByLineId(string lineId, bool active = true)
        {
            var devices = await _deviceRepository.GetDevices();
            // Returns null when nothing matches. With active set to false, only inactive devices
            // on the line are considered, not all of them.
            var matchingDevice = devices.FirstOrDefault(device => device.LineId == lineId && device.Active == active);
            return matchingDevice;
        }

        public async Task<List<Device>> GetDevices(bool active = true)
        {
            var devices = await _deviceRepository.GetDevices();
            // The flag selects exactly one state, so false yields the inactive devices only.
            var activeDevices = devices.Where(device => device.Active == active).ToList();
            return activeDevices;
        }

        public DeviceUpgradeOptions GetDeviceUpgradeOptions(bool isByod, bool isDevicePaidInFull, UpgradeEligibilityStatusType? upgradeEligibilityStatus)
        {
            // BYOD is checked first, so a BYOD device gets this option even when it is also paid
            // off and eligible.
            if (isByod)
            {
                return new DeviceUpgradeOptions
                {
                    Title = LocalizedStrings.Byod_Title,
                    Description = LocalizedStrings.Byod_Description,
                    LinkText = LocalizedStrings.Byod_ShopDevices,
                    Url = "https://mobile.example/products?tab=phones&page=1&sortBy=rank-asc",
                    IsByod = true
                };
            }

            // A paid-off device gets this option only when its status is ELIGIBLE; a paid-off
            // device with any other status or null falls through to the list lookup.
            if (isDevicePaidInFull && upgradeEligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE)
            {
                return new DeviceUpgradeOptions
                {
                    Title = LocalizedStrings.GetANewDevice_Title,
                    Description = LocalizedStrings.DeviceUpgrade_EligibilePaidOff_Description,
                    UpgradeEligibilityStatus = UpgradeEligibilityStatusType.ELIGIBLE,
                    IsDevicePaidInFull = true,
                    LinkText = LocalizedStrings.DeviceUpgrade_ShopDevices,
                    Url = "https://mobile.example/products?tab=phones&page=1&sortBy=rank-asc"
                };
            }

            // The comparison uses lifted nullable equality, so a null argument never equals a
            // non-null status.
            var matchingUpgradeOptions = _deviceRepository.GetDeviceUpgradeOptions()
                .Where(deviceUpgradeOptions => deviceUpgradeOptions.UpgradeEligibilityStatus == upgradeEligibilityStatus)
                .ToList();

            // First throws InvalidOperationException when no entry has the requested status. For
            // example, isByod false, paid false and ELIGIBLE returns the first ELIGIBLE entry in
            // the list.
            return matchingUpgradeOptions.First();
        }
    }
}
