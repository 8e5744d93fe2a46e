/*
 * Copies the contact, notification and data-tier fields of an AccountSettings into a new
 * BaseAccountSettings.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class AccountSettingsUtil
    {
        /// <summary>
        /// accountSettings must not be null. Only the listed members are assigned here, so any
        /// other BaseAccountSettings member is left unset by this method.
        /// </summary>
        public static BaseAccountSettings GetBaseAccountSettings(AccountSettings accountSettings)
        {
            return new BaseAccountSettings
            {
                ContactPhone = accountSettings.ContactPhone,
                ContactEmail = accountSettings.ContactEmail,
                PhoneContactGuid = accountSettings.PhoneContactGuid,
                EmailContactGuid = accountSettings.EmailContactGuid,
                AccountNotificationMethods = accountSettings.AccountNotificationMethods,
                DataNotificationMethods = accountSettings.DataNotificationMethods,
                ThresholdNotificationEnabled = accountSettings.ThresholdNotificationEnabled,
                SelectedTierThreshold = accountSettings.SelectedTierThreshold,
                HasDataPlan = accountSettings.HasDataPlan,
                DataTierOptions = accountSettings.DataTierOptions
            };
        }
    }
}
