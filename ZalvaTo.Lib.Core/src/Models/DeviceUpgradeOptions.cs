/*
 * Text, link and flags describing a device upgrade option.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class DeviceUpgradeOptions
    {
        public string Title {get; set;}

        public string Description {get; set;}

        public bool IsDevicePaidInFull {get; set;}

        public string LinkText {get; set;}

        public string Url {get; set;}

        public bool IsByod {get; set;}

        /// <summary>
        /// A public field, not a property; null means no eligibility status was set.
        /// </summary>
        public UpgradeEligibilityStatusType? UpgradeEligibilityStatus;
    }
}
