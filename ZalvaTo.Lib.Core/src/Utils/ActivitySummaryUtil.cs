using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Contains utilities relating to the ActivitySummary API
    /// </summary>
    public static class ActivitySummaryUtil
    {
        /// <summary>
        /// Returns valid orders not yet marked DELIVERED. Null when the summary or its order list
        /// is null.
        /// </summary>
        public static List<Order> FilterDeliveredOrders(this ActivitySummaryDTO activitySummary) 
        {
            return activitySummary?.OrdersSummaries?
                .Where(order => !OrderStatusConstants.OrderStatus.InvalidOrderStatuses.Contains(order?.OrderStatus)).ToList()?
                .Where(order => order.ShippingStatus != "DELIVERED")?.ToList();
        }

        /// <summary>
        /// Filter activity summary to only include delivered orders
        /// </summary>
        public static List<Order> OrdersDelivered(this ActivitySummaryDTO activitySummary)
        {

            // Null order entries pass the status filter and would throw on ShippingStatus, so
            // callers rely on non-null entries.
            return activitySummary?.OrdersSummaries?
                .Where(order => !OrderStatusConstants.OrderStatus.InvalidOrderStatuses.Contains(order?.OrderStatus))?.ToList()?
                .Where(order => order.ShippingStatus == "DELIVERED").ToList();
        }

        /// <summary>
        /// Filter activity summary to only include devices that can be reported on (exclude watch devices)
        /// </summary>
        public static ActivitySummaryDTO FilterUnreportableDevices(this ActivitySummaryDTO activitySummary)
        {
            //Need to create a deep copy because do not want this list filter applied in memory at the repository level
            ActivitySummaryDTO filteredSummary = JsonConvert.DeserializeObject<ActivitySummaryDTO>(JsonConvert.SerializeObject(activitySummary));

            //Remove all lines associated with smartwatches
            filteredSummary.LineSummaries.RemoveAll(line => line.DeviceType == PhysicalDeviceType.Smartwatch);

            // The caller's summary is left unchanged; only the serialized copy loses its
            // smartwatch lines.
            return filteredSummary;
        }

        /// <summary>
        /// Filter activity summary to only include activated orders
        /// </summary>
        public static List<LineSummary> FilterActivatedOrders(this ActivitySummaryDTO activitySummary)
        {
            // Null summary or line list yields null rather than an empty list.
            return activitySummary?.LineSummaries?
                .Where(lineSummary => lineSummary.LineStatus == LineStatusType.Active)?.ToList();
        }

        /// <summary>
        /// Determines which Quick Activation launch point to be used within the Activity Landing Page
        /// </summary>
        public static ActivationLaunchPointStatusCard DetermineActivityLandingPageActivationLaunchPoint(this ActivitySummaryDTO activitySummary, IDynamicConfigurationManager dynamicConfigurationManager, List<DeviceV2> listOfDevices)
        {
            // The order of checks below decides precedence: in-progress or failed activations win
            // over ready devices, then full versus partial delivery picks the card.
            var validOrders = activitySummary?.OrdersSummaries?
                .Where(order => !OrderStatusConstants.OrderStatus.InvalidOrderStatuses.Contains(order?.OrderStatus)).ToList();

            var deliveredOrders = validOrders?
                .Where(order => order.ShippingStatus == "DELIVERED").ToList();

			var deliveredOrderNumbers = deliveredOrders?.Select(order => order.OrderNumber).ToList();

			// Devices are matched to delivered orders by order number; deliveredOrderNumbers is
			// null only when deliveredOrders is, which also skips the branch below.
			var deliveredDevices = listOfDevices?.Where(device => deliveredOrderNumbers?.Contains(device?.OrderNumber) == true).ToList();

			var casReadyToActivate = deliveredDevices?.Where(device => device.LineStatus == LineStatusType.ActivationReady).ToList();
            // Failures count only among devices that are activation-ready.
            var casActivationFailed = casReadyToActivate?.Where(device => device.ActivationStatus == ActivationStatusType.Error).ToList();
            var casPendingActivation = deliveredDevices?.Where(device => device.LineStatus == LineStatusType.ActivationPending).ToList();
            var casActivationPending = deliveredDevices?.Where(device => device.ActivationStatus == ActivationStatusType.Pending).ToList();
            var casPortingPending = deliveredDevices?.Where(device => device.ActivationStatus == ActivationStatusType.PortingPending).ToList();

            var ndelNotStarted = new List<LineSummary>();
            var ndelFailedOnDevice = new List<LineSummary>();
            var ndelStarted = new List<LineSummary>();

            // With the flag off the lists stay empty, so only CAS device states drive the result.
            if (dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.ActivationNDEL))
            {
                // Not-started lines count only when their LineId belongs to a delivered device.
                ndelNotStarted = activitySummary?.LineSummaries?.Where(line => line?.ProspectDevice?.ActivationStatus == NdelProspectDeviceActivationStatus.NotStarted)
                    .Where(line => deliveredDevices?.Select(device => device.LineId).Contains(line?.LineId) == true).ToList();

                ndelStarted = activitySummary?.LineSummaries?.Where(line => line?.ProspectDevice?.ActivationStatus == NdelProspectDeviceActivationStatus.Started).ToList();
                ndelFailedOnDevice = activitySummary?.LineSummaries?.Where(line => line?.ProspectDevice?.ActivationStatus == NdelProspectDeviceActivationStatus.Failed).ToList();
            }

			// No valid or no delivered orders always gives Unknown.
			if (validOrders?.Count() > 0 && deliveredOrders?.Count() > 0)
			{

				if (ndelStarted?.Count > 0 || casPendingActivation?.Count() > 0 || casActivationPending?.Count() > 0 || casPortingPending?.Count() > 0 || casActivationFailed?.Count() > 0 || ndelFailedOnDevice?.Count > 0)
				{
					//Any device activation is in progress or additional devices awaiting activation found in a single order
					return ActivationLaunchPointStatusCard.AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder;
				}

                // Equal counts mean every valid order is delivered, e.g. 2 valid and 2 delivered.
                if(validOrders?.Count() == deliveredOrders?.Count() && (casReadyToActivate?.Count > 0 || ndelNotStarted?.Count > 0))
                {
                    //Any device pending activation found in a single order or multiple orders that are fully delivered
                    return ActivationLaunchPointStatusCard.SingleOrMultipleOrdersDelivered;
                }
                else if(validOrders?.Count() != deliveredOrders?.Count() && (casReadyToActivate?.Count > 0 || ndelNotStarted?.Count > 0))
                {
                    //Any device pending activation found in a single or multiple orders that are not fully delivered
                    return ActivationLaunchPointStatusCard.MultipleOrdersSomeDelivered;
                }
			}

            // Also reached when orders are delivered but nothing is ready, in progress or failed.
            return ActivationLaunchPointStatusCard.Unknown;
           
        } 
    }
}
