/*
 * Builds the device-upgrade messages, one for each eligibility status, and pairs each localized
 * title and description with its status. Every call creates a new list and new objects, so a
 * caller can change them without affecting later callers.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Constants
{
    public static class DeviceUpgradeConstants
    {
        public static List<DeviceUpgradeOptions> GetDeviceUpgradeOptions()
        {
            // Only this not-eligible entry carries link text and a link; the other three leave
            // them unset.
            var eligibilityStatusConstant = new DeviceUpgradeOptions()
                {
                Title = LocalizedStrings.DeviceUpgrades_Title,
                Description = LocalizedStrings.DeviceUpgrade_NotEligibile_Description,
                UpgradeEligibilityStatus = UpgradeEligibilityStatusType.NOT_ELIGIBLE,
                LinkText = LocalizedStrings.LearnMore,
                Url = "https://mobile.carrier.example/support/article/360001971308/device-upgrade-faqs"
               };

            var eligiblePastDueConstant = new DeviceUpgradeOptions()
            {
                Title = LocalizedStrings.DeviceUpgrades_Title,
                Description = LocalizedStrings.DeviceUpgrade_NotYetEligibile_Description,
                UpgradeEligibilityStatus = UpgradeEligibilityStatusType.NOT_YET_ELIGIBLE,
            };

            var paymentPendingConstant = new DeviceUpgradeOptions()
            {
                Title = LocalizedStrings.DeviceUpgrades_Title,
                Description = LocalizedStrings.DeviceUpgrade_EligibilePaymentPending_Description,
                UpgradeEligibilityStatus = UpgradeEligibilityStatusType.ELIGIBLE_PAYMENT_PENDING
            };

            // The eligible entry uses a different localized title from the other three.
            var paidOffRequirementMetConstant = new DeviceUpgradeOptions()
            {
                Title = LocalizedStrings.UpgradeYourDevice_Title,
                Description = LocalizedStrings.DeviceUpgrade_EligibilePaidOffMorethanHalf_Description,
                UpgradeEligibilityStatus = UpgradeEligibilityStatusType.ELIGIBLE
            };

            // The order is not-eligible, not-yet-eligible, eligible, then payment-pending, which
            // is not the order the entries are declared in.
            return new List<DeviceUpgradeOptions>() { eligibilityStatusConstant, eligiblePastDueConstant, paidOffRequirementMetConstant, paymentPendingConstant };
        }
    }
}
