/*
 * Serves device, upgrade and shipping data for the customer by filtering and reshaping what the
 * customer repository and billing service return. Device lookups fetch the full device list for an
 * active status and filter it in memory by line id or device type. Activation candidates join that
 * list with the billing activity summary, choose delivered or duplicate inactive devices, and pass
 * them with the line summaries to DeviceActivationUtil. Upgrade options are fixed for two cases
 * and read from the repository otherwise, while shipping details sort tracking events newest first
 * before copying fields into the result.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class CustomerService : ICustomerService
    {
        /// <summary>
        /// Both dependencies are resolved by field initializers when an instance is constructed.
        /// </summary>
        private readonly ICustomerRepository _customerRepository = DependencyContainer.Get<ICustomerRepository>();
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        /// <summary>
        /// Searches devices of every active status and returns the first one whose LineId matches
        /// exactly, or the default when none does.
        /// </summary>
        public async Task<DeviceV2> GetDeviceByLineId(string lineId)
        {
            var devices = await _customerRepository.GetDevices(GetDevicesActiveStatus.All);
            return devices.FirstOrDefault(device => device.LineId == lineId);
        }

        public async Task<List<DeviceV2>> GetDevices()
        {
            // Smartwatches are excluded, and a null repository result gives null rather than an
            // empty list.
            return (await _customerRepository.GetDevices(GetDevicesActiveStatus.All))?.Where(device => device.PhysicalDeviceType != PhysicalDeviceType.Smartwatch)?.ToList();
        }
        /// <summary>
        /// Only active devices are searched, so an inactive device on the same line is not
        /// returned.
        /// </summary>
        public async Task<DeviceV2> GetActiveDeviceByLineId(string lineId)
        {
            var devices = await _customerRepository.GetDevices(GetDevicesActiveStatus.Active);
            return devices.FirstOrDefault(device => device.LineId == lineId);
        }

        public async Task<List<DeviceV2>> GetDevicesForActivation(bool hasManualDeliveryConfirmed, string orderNumber, bool nDEL)
        {
            // When nDEL is true the search starts from every device, otherwise only from inactive
            // ones.
            var devicesTask = nDEL ? _customerRepository?.GetDevices(GetDevicesActiveStatus.All) : _customerRepository?.GetDevices(GetDevicesActiveStatus.Inactive);
            var activitySummaryTask = _billingService?.GetActivitySummary();
            // Both requests run at once, so reading Result afterwards does not block; failures
            // here and on the next lines are outside the try and reach the caller.
            await Task.WhenAll(devicesTask, activitySummaryTask);
            var allDevices = devicesTask.Result;
            var orders = activitySummaryTask.Result.OrdersSummaries;
            var lines = activitySummaryTask.Result.LineSummaries;
            try
            {
                // Orders count as delivered only when ShippingStatus equals the exact string
                // "DELIVERED".
                List<string> deliveredOrderNumbers = orders?.Where(order => order.ShippingStatus == "DELIVERED")?.Select(order => order.OrderNumber)?.ToList();
                List<DeviceV2> deliveredDevices = new List<DeviceV2>();
                    if (nDEL && allDevices != null) {
                        deliveredDevices.Clear();
                        deliveredDevices = allDevices.ToList();
                        // Keeps inactive devices whose LineId appears on two or more devices. For
                        // example, a line with one active and one inactive device yields just the
                        // inactive one; if no line is shared, the list stays as all devices.
                        var duplicateDevices = deliveredDevices.Where(device => deliveredDevices.Where(d => d.LineId == device.LineId).Count() >= 2 && !device.Active).ToList();
                        if (duplicateDevices.Count > 0)
                        {
                            deliveredDevices = duplicateDevices.Distinct().ToList();
                        }
                    }
                    else {
                        deliveredDevices.Clear();
                        // Keeps devices whose order number is among the delivered orders.
                        deliveredDevices = allDevices?.Where(device => deliveredOrderNumbers?.Contains(device?.OrderNumber) == true)?.ToList();
                    }
                    // A manual delivery confirmation adds every device on the given order even if
                    // it was not marked delivered, and may add devices already in the list.
                    if (hasManualDeliveryConfirmed && orderNumber.IsNotNullOrWhiteSpace() && !nDEL)
                {
                    List<DeviceV2> manuallyDeliveredDevices = allDevices?.Where(device => device?.OrderNumber == orderNumber)?.ToList();
                    deliveredDevices.AddRange(manuallyDeliveredDevices);
                }

                return DeviceActivationUtil.GetEligibleDevicesListForActivation(deliveredDevices, hasManualDeliveryConfirmed, lines);
            }
            catch (Exception)
            {
            }

            return new List<DeviceV2>();
        }

        /// <summary>
        /// BYOD wins over everything else; a paid-off ELIGIBLE device gets fixed options; any other
        /// case takes the first repository option with the same status, and First throws
        /// InvalidOperationException when none matches.
        /// </summary>
        public DeviceUpgradeOptions GetDeviceUpgradeOptions(bool isByod, bool isDevicePaidInFull, UpgradeEligibilityStatusType? upgradeEligibilityStatus)
        {

            if (isByod == true)
            {
                var deviceUpgradeOptionsByod = new DeviceUpgradeOptions()
                {
                    Title = LocalizedStrings.Byod_Title,
                    Description = LocalizedStrings.Byod_Description,
                    LinkText = LocalizedStrings.Byod_ShopDevices,
                    Url = "https://shop.example/products?tab=phones&page=1&sortBy=rank-asc",
                    IsByod = true
                };
                return deviceUpgradeOptionsByod;
            }
            else if (isDevicePaidInFull == true && upgradeEligibilityStatus == UpgradeEligibilityStatusType.ELIGIBLE)
            {
                var deviceUpgradeOptionsPaidInFullElig = new DeviceUpgradeOptions()
                {
                    Title = LocalizedStrings.GetANewDevice_Title,
                    Description = LocalizedStrings.DeviceUpgrade_EligibilePaidOff_Description,
                    UpgradeEligibilityStatus = UpgradeEligibilityStatusType.ELIGIBLE,
                    IsDevicePaidInFull = true,
                    LinkText = LocalizedStrings.DeviceUpgrade_ShopDevices,
                    Url = "https://shop.example/products?tab=phones&page=1&sortBy=rank-asc"
                };
                return deviceUpgradeOptionsPaidInFullElig;
            }
            var deviceUpgradeOptions = _customerRepository.GetDeviceUpgradeOptions()
                .Where(deviceUpgradeOptions => deviceUpgradeOptions.UpgradeEligibilityStatus == upgradeEligibilityStatus).ToList().First();
            return deviceUpgradeOptions;
        }

        public async Task<OrderShippingDetails> GetShippingDetails(string orderNumber)
        {
            // A null order is turned into a NullReferenceException with its own message.
            var orderDetails = await _customerRepository.GetShippingOrderByOrderNumber(orderNumber);
            if (orderDetails == null)
            {
                throw new NullReferenceException("orderDetails is null");
            }
            if (orderDetails?.ShippingDetails?.ShippingEvents != null)
            {
                // Sorting newest first makes the TrackingNumber below come from the latest event.
                orderDetails.ShippingDetails.ShippingEvents = orderDetails?.ShippingDetails?.ShippingEvents?.OrderByDescending(shippingEvent => shippingEvent.TimeStamp)?.ToList();
            }
            var orderShippingDetails = new OrderShippingDetails()
            {
                CreatedDate = orderDetails.CreatedDate,
                TrackingNumber = orderDetails.ShippingDetails?.ShippingEvents?.FirstOrDefault()?.TrackingNumber,
                TrackingUrl = orderDetails.TrackingUrl,
                DeliveryDate = orderDetails.DeliveryDate,
                ShippingDetails = orderDetails.ShippingDetails,
                Status = orderDetails.ShippingStatus,
                AccountNumber = orderDetails.AccountNumber,
                ShippingMethodCode = orderDetails?.ShippingDetails?.ShippingMethod?.Code
            };
            return orderShippingDetails;
        }

        public async Task<OrderDTO> GetOrderByOrderNumber(string orderNumber)
        {
            // Returns the repository order as is, without the event sorting done in
            // GetShippingDetails.
            return await _customerRepository.GetShippingOrderByOrderNumber(orderNumber);
        }

    }
}
