/*
 * Chooses the greeting text, image name and analytics state strings for a home screen from the
 * current time of day, order counts and an activation status card. The public methods return
 * either a formatted title string or a tuple. Private helpers are picked in a fixed order of
 * precedence. The clock is read from DateTime.Now on each call, and the class keeps no state
 * between calls.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class GreetingMessagesUtil
    {
        public static string DetermineGreetingTitleBasedOnTimeOfDay(bool defaultGreeting, string displayName)
        {
            // determine which title to display
            var timeOfDay = DateTimeUtil.DetermineTimeOfDay(DateTime.Now.TimeOfDay);
            // Stays empty when defaultGreeting is true, because the return line then substitutes
            // the generic greeting.
            var activityGreetingText = string.Empty;
            if (!defaultGreeting)
            {
                // Any time-of-day value other than the three named ones falls through to the
                // generic greeting.
                activityGreetingText = timeOfDay == TimeOfDayType.Morning ? LocalizedStrings.Activity_MorningGreeting :
                                       timeOfDay == TimeOfDayType.Afternoon ? LocalizedStrings.Activity_AfternoonGreeting :
                                       timeOfDay == TimeOfDayType.Evening ? LocalizedStrings.Activity_EveningGreeting : LocalizedStrings.Activity_GenericGreeting;
            }

            // A true defaultGreeting forces the generic text whatever the clock says, so the title
            // never depends on time in that case.
            return DetermineUserGreetingsTitle(defaultGreeting? LocalizedStrings.Activity_GenericGreeting : activityGreetingText ,displayName);
        }

        /// <summary>
        /// Precedence: a status card (anything but Unknown) wins over order counts, and order
        /// counts win over the plain time-of-day greeting. Returns a (ImageName, MessageTitle,
        /// ShippingState) tuple.
        /// </summary>
        public static (string ImageName, string MessageTitle, string ShippingState) DetermineGreetingMessageAndImage(bool defaultGreeting,
                                                                                                                     int activeOrderCount,
                                                                                                                     int shippedOrderCount,
                                                                                                                     ActivationLaunchPointStatusCard activationLaunchPointStatusCard)
        {
            if (activationLaunchPointStatusCard != ActivationLaunchPointStatusCard.Unknown)
            {
                return GetMessageAndImageBasedOnDeliveredOrdersBasedOnLineStatus(activationLaunchPointStatusCard);
            }
            else if (activeOrderCount > 0)
            {
                // Reached only when the card is Unknown. A zero or negative activeOrderCount skips
                // this branch and gets the time-of-day greeting even if shippedOrderCount is
                // positive.
                return GetMessageAndImageBasedOnOrders(activeOrderCount, shippedOrderCount);
            }

            return GetMessageAndImageBasedOnTimeOfDay(defaultGreeting);
        }

        public static (string prospectCustomerGreetingMessage, string orderStatusAnalytics) DetermineProspectCustomerMessage(int activeOrderCount, int shippedOrderCount, 
                                                                                                             ActivationLaunchPointStatusCard activationLaunchPointStatusCard,
                                                                                                             int deliveredOrders, int activatedOrders)
        {
            // Example: 3 active and 1 shipped gives true; 2 active and 2 shipped gives false.
            // Shipped above active, such as 1 active and 2 shipped, also gives false.
            var hasPartialShippedOrders = shippedOrderCount < activeOrderCount;

            /* This card deals with:
             * At least one device with NDEL lines status == "Started"
             * or some devices with prospect line status == "ActivationReady"
             * or some delivered orders are ready to be activated AND other
             * devices in the same order are still being activated.
             */
            if(activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder)
            {
                return (LocalizedStrings.Prospect_FinishSettingUp, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.ActivationInProgress);
            }

            // The card checks run before any count check, so a matching card wins even when the
            // order counts would pick a different message.
            if(activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.MultipleOrdersSomeDelivered)
            {
                return (LocalizedStrings.Prospect_PartialActivation, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrdersPartiallyDelivered);
            }

            // With this card and one or more shipped orders, the method skips this branch and
            // lands in the shipped-order branch below.
            if(activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.SingleOrMultipleOrdersDelivered && shippedOrderCount == 0)
            {
                // Both outcomes show the same message. Only the analytics value changes: 2
                // delivered orders gives the plural state and 1 or 0 gives the singular one.
                return deliveredOrders > 1
                    ? (LocalizedStrings.Prospect_StartActivation, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrdersDelivered)
                    : (LocalizedStrings.Prospect_StartActivation, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrderDelivered);
            }

            if (activeOrderCount > 0 && shippedOrderCount == 0)
            {
                // Example: 1 active gives the single-order message and 2 gives the multiple-orders
                // message. Both report the same analytics state.
                return activeOrderCount > 1 ? (LocalizedStrings.Prospect_MultipleOrders, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrderPlaced) : 
                                              (LocalizedStrings.Prospect_SingleOrder, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrderPlaced);
            }
            else if (shippedOrderCount > 0)
            {
                // Example: 3 active and 1 shipped is partial. 2 and 2 is multiple shipped. Only
                // exactly 1 active and 1 shipped gives the single shipped message.
                return hasPartialShippedOrders ? (LocalizedStrings.Prospect_PartialShipped, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrdersPartiallyShipped) :
                                                 (activeOrderCount != 1 || shippedOrderCount != 1) ? (LocalizedStrings.Prospect_MultipleOrdersShipped, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrdersShipped) :
                                                                                                   (LocalizedStrings.Prospect_SinlgeOrderShipped, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrderShipped);
            }

            // With non-negative counts, reached only when there are no shipped orders and no
            // active orders.
            if(activatedOrders > 0)
            {
                return (LocalizedStrings.Prospect_StillSettingUp, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.ActivationComplete);
            }

            return (LocalizedStrings.Prospect_StillSettingUp, AnalyticsConstantsFile.AnalyticsValues.OrderStatusStates.OrderPlaced);
        }

        /// <summary>
        /// Any card value other than the two checked here, including ones this class never names,
        /// gets the some-delivered message. ShippingState is always an empty string.
        /// </summary>
        private static (string ImageName,string MessageTitle,string ShippingState) GetMessageAndImageBasedOnDeliveredOrdersBasedOnLineStatus(ActivationLaunchPointStatusCard activationLaunchPointStatusCard)
        {
            if(activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.AnyDeviceActivationInProgressOrAdditionalDevicesAwaitingActivationInOneOrder)
            {
                return ("activation_in_progress", LocalizedStrings.Activation_GreetingsMessage_OrdersThatAreActivationInProgress,"");
            }

            if(activationLaunchPointStatusCard == ActivationLaunchPointStatusCard.SingleOrMultipleOrdersDelivered)
            {
                return ("delivery", LocalizedStrings.Activation_GreetingsMessage_ReadyToActivate, "");
            }

            return ("delivery", LocalizedStrings.Activation_GreetingsMessage_SomeDelivered, "");
        }

        private static (string ImageName, string MessageTitle, string ShippingState) GetMessageAndImageBasedOnOrders(int activeOrderCount, int shippedOrderCount)
        {
            // True only for exactly one active order.
            if (activeOrderCount > 0 && activeOrderCount == 1)
            {
                return GetSingleActiveOrderMessageAndImage(shippedOrderCount);
            }
            
            // The only caller passes a positive count, so this handles two or more active orders.
            return GetMultipleActiveOrdersMessageAndImage(shippedOrderCount, activeOrderCount);
        }

        private static (string ImageName, string MessageTitle, string ShippingState) GetMultipleActiveOrdersMessageAndImage(int shippedOrderCount, int activeOrderCount)
        {
            if (shippedOrderCount == 0)
            {
                // Passing false means the image always follows the clock here, unlike the
                // defaultGreeting path.
                var imageName = DetermineGreetingImageBasedOnTimeOfDay(false);
                return (imageName, LocalizedStrings.Orders_MultipleOrdersPlaced, AnalyticsConstantsFile.AnalyticsValues.ShippingStates.OrdersProcessed);
            }
            else
            {
                var imageName = "in_transit";
                var hasPartialShippedOrders = shippedOrderCount < activeOrderCount;
                // Example: 3 active and 2 shipped shows the some-shipped title with the
                // partially-shipped state. 3 and 3, or more shipped than active, shows the
                // all-shipped title with the shipped state.
                string messageTitle = shippedOrderCount < activeOrderCount ? LocalizedStrings.Orders_SomeOrdersShipped : LocalizedStrings.Orders_AllOrdersShipped;
                string shippingState = hasPartialShippedOrders ? AnalyticsConstantsFile.AnalyticsValues.ShippingStates.OrdersPartiallyShipped : AnalyticsConstantsFile.AnalyticsValues.ShippingStates.OrdersShipped;
                return (imageName, messageTitle,shippingState);
            }
        }

        private static (string ImageName, string MessageTitle, string ShippingState) GetSingleActiveOrderMessageAndImage(int shippedOrderCount)
        {
            switch(shippedOrderCount)
            {
                case 0:
                    var imageName = DetermineGreetingImageBasedOnTimeOfDay(false);
                    return (imageName, LocalizedStrings.Orders_OneOrderPlaced, AnalyticsConstantsFile.AnalyticsValues.ShippingStates.OrderProcessed);
                case 1:
                    return ("in_transit", LocalizedStrings.Orders_OneOrderShipped, AnalyticsConstantsFile.AnalyticsValues.ShippingStates.OrderShipped);
                default:
                    // Two or more shipped, or a negative count, for a single active order returns
                    // a tuple of three nulls. DetermineGreetingMessageAndImage passes it on
                    // unchanged.
                    return (null, null, null);
            }
        }

        private static (string ImageName, string MessageTitle, string ShippingState) GetMessageAndImageBasedOnTimeOfDay(bool defaultGreeting)
        {
            var imageName = DetermineGreetingImageBasedOnTimeOfDay(defaultGreeting);

            // The message and analytics state are fixed, so only the image varies with
            // defaultGreeting and the time of day.
            return (imageName, LocalizedStrings.Activity_DefaultGreetingMessage, AnalyticsConstantsFile.AnalyticsValues.ShippingStates.Generic);
        }

        private static string DetermineUserGreetingsTitle(string activityGreetingText, string displayName) {
            // For a display name "Ana" this yields a comma, a newline, then "Ana". A null or empty
            // name yields an empty suffix, so only the greeting text shows.
            var greetingWithName = !string.IsNullOrEmpty(displayName) ? ",\n" + displayName : string.Empty;
            // The greeting text and name suffix are passed as format arguments 0 and 1 of the
            // localized pattern, so that pattern decides their order and the text around them.
            return string.Format(LocalizedStrings.Activity_Greeting_ValidName, activityGreetingText, greetingWithName);
        }

        /// <summary>
        /// A true defaultGreeting returns the generic image without reading the clock.
        /// </summary>
        private static string DetermineGreetingImageBasedOnTimeOfDay(bool defaultGreeting)
            => defaultGreeting ? "greeting_generic" : DetermineImage(DateTimeUtil.DetermineTimeOfDay(DateTime.Now.TimeOfDay));

        /// <summary>
        /// An extension method on TimeOfDayType, private to this class, used only by the image
        /// helper above.
        /// </summary>
        private static string DetermineImage(this TimeOfDayType timeOfDay)
        {
            // Get the correct image for morning/evening
            switch(timeOfDay)
            {
                case TimeOfDayType.Morning:
                    return "greeting_morning";
                case TimeOfDayType.Afternoon:
                    return "greeting_afternoon";
                case TimeOfDayType.Evening:
                    return "greeting_evening";
                // Any value other than morning, afternoon or evening maps to the generic image,
                // the same one defaultGreeting uses.
                default:
                    return "greeting_generic";
            }
        }
    }
}
