/*
 * Builds the app's primary navigation config as a fixed list of four elements, in the order
 * Activity, Billing, Support, Settings. Each element pairs an inactive icon name with an active
 * one ending in "_f", and carries a localized title, a NavItemType, and a one-entry analytics
 * dictionary that names its tab under the current-page-element key. Each call to
 * CreateAppNavConfig builds new objects, so a caller can change the result without touching later
 * calls.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class NavConfigUtil
    {
        public static NavConfig CreateAppNavConfig()
        {
            return new NavConfig
            {
                NavElements = CreatePrimaryNavElements()
            };
        }

        private static List<NavElement> CreatePrimaryNavElements()
        {
            // The list order fixes the order of NavElements; each element comes fresh from its own
            // factory method.
            return new List<NavElement>
            {
                CreateActivityNavElement(),
                CreateBillingNavElement(),
                CreateSupportNavElement(),
                CreateSettingsNavElement()
            };
        }
        /// <summary>
        /// The icon names, title, item type and tracking value belong together; a new tab needs all
        /// five set the same way plus an entry in the list above.
        /// </summary>
        private static NavElement CreateActivityNavElement()
        {
            return new NavElement
            {
                InactiveIconName = "ki_activity",
                ActiveIconName = "ki_activity_f",
                DisplayName = LocalizedStrings.NavTitle_Activity,
                ItemType = NavItemType.Activity,
                SelectActionTrackingEventValues = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.Navigation.CurrentPageElementStandardName] = AnalyticsConstants.Values.Navigation.ActivityTab
                }
            };
        }
        /// <summary>
        /// Same shape as the Activity element, with billing icons, title, type and tab value.
        /// </summary>
        private static NavElement CreateBillingNavElement()
        {
            return new NavElement
            {
                InactiveIconName = "ki_billing",
                ActiveIconName = "ki_billing_f",
                DisplayName = LocalizedStrings.NavTitle_Billing,
                ItemType = NavItemType.Billing,
                SelectActionTrackingEventValues = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.Navigation.CurrentPageElementStandardName] = AnalyticsConstants.Values.Navigation.BillingTab
                }
            };
        }
        /// <summary>
        /// Same shape again, for the support tab.
        /// </summary>
        private static NavElement CreateSupportNavElement()
        {
            return new NavElement
            {
                InactiveIconName = "ki_support",
                ActiveIconName = "ki_support_f",
                DisplayName = LocalizedStrings.NavTitle_Support,
                ItemType = NavItemType.Support,
                SelectActionTrackingEventValues = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.Navigation.CurrentPageElementStandardName] = AnalyticsConstants.Values.Navigation.SupportTab
                }
            };
        }

        /// <summary>
        /// Last element in the list, for the settings tab.
        /// </summary>
        private static NavElement CreateSettingsNavElement()
        {
            return new NavElement
            {
                InactiveIconName = "ki_settings",
                ActiveIconName = "ki_settings_f",
                DisplayName = LocalizedStrings.NavTitle_Settings,
                ItemType = NavItemType.Settings,
                SelectActionTrackingEventValues = new Dictionary<string, object>
                {
                    [AnalyticsConstants.Variables.Navigation.CurrentPageElementStandardName] = AnalyticsConstants.Values.Navigation.SettingsTab
                }
            };
        }
    }
}
