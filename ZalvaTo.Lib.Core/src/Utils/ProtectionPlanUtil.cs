/*
 * Maps a protection plan type to its localized title. Only ProtectionPlan has one; every other
 * value yields an empty string rather than null.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class ProtectionPlanUtil
    {
        public static string ProtectionPlanTitleForPlanType(ProtectionPlanType protectionPlanType)
        {
            if (protectionPlanType == ProtectionPlanType.ProtectionPlan)
            {
                return LocalizedStrings.ProtectionPlan_ProtectionPlan;
            }
            return string.Empty;
        }
    }
}
