/*
 * A user's profile as it arrives in JSON: account status, terms acceptance, identity and account
 * numbers, plus two display-override flags.
 */
using System;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class Profile
    {
        /// <summary>
        /// The status goes through the custom null-checking string-to-enum converter, not
        /// Newtonsoft's default enum handling.
        /// </summary>
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public AccountStatus AccountStatus { get; set; }

        public bool TermsAndConditionsAccepted { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a missing value reads as DateTime.MinValue.
        /// </summary>
        public DateTime TermsConditionsTimestamp { get; set; }

        public string AccountNumber { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MobileAccountNumber { get; set; }

        public bool ConnectionManagerForceDisplay { get; set; }

        public bool DynamicFeedbackForceHide { get; set; }
    }
}
