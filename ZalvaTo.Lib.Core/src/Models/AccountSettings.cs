/*
 * Carries contact details, notification choices and data-usage alert settings for an account;
 * AccountSettings adds enum-named verification states for the phone and email contacts on top of
 * the shared base fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    /// <summary>
    /// Nullable members stay null when their key is absent or null in the JSON, which callers can
    /// tell apart from false or zero.
    /// </summary>
    public class BaseAccountSettings
    {
        [JsonProperty("contactPhone")]
        public string ContactPhone { get; set; }

        [JsonProperty("contactEmail")]
        public string ContactEmail { get; set; }

        [JsonProperty("phoneContactGuid")]
        public string PhoneContactGuid { get; set; }

        [JsonProperty("emailContactGuid")]
        public string EmailContactGuid { get; set; }

        [JsonProperty("accountNotificationMethods")]
        public IList<string> AccountNotificationMethods { get; set; }

        [JsonProperty("dataNotificationMethods")]
        public IList<string> DataNotificationMethods { get; set; }

        /// <summary>
        /// Property names here differ from their keys, dataNotificationEnabled and, next, the
        /// plural dataNotificationsThreshold; renaming either property leaves the wire names
        /// intact.
        /// </summary>
        [JsonProperty("dataNotificationEnabled")]
        public bool? ThresholdNotificationEnabled { get; set; }

        [JsonProperty("dataNotificationsThreshold")]
        public int? SelectedTierThreshold { get; set; }

        [JsonProperty("hasDataPlan")]
        public bool? HasDataPlan { get; set; }

        [JsonProperty("dataTierOptions")]
        public List<DataTierOption> DataTierOptions { get; set; }
    }

    public class AccountSettings : BaseAccountSettings
    {
        [JsonProperty("contactPhoneVerificationStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ContactVerificationStatus ContactPhoneVerificationStatus { get; set; }

        [JsonProperty("contactEmailVerificationStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ContactVerificationStatus ContactEmailVerificationStatus { get; set; }
    }

}
