/*
 * Upgrade eligibility states, read through StringToEnumWithNullCheckConverter. NOT_ELIGIBLE is
 * value 0, so it is also the value of an unassigned field.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
    public enum UpgradeEligibilityStatusType
    {
        [EnumMember(Value = "NOT_ELIGIBLE")]
        NOT_ELIGIBLE,
        [EnumMember(Value = "NOT_YET_ELIGIBLE")]
        NOT_YET_ELIGIBLE,
        [EnumMember(Value = "ELIGIBLE")]
        ELIGIBLE,
        [EnumMember(Value = "ELIGIBLE_PAYMENT_PENDING")]
        ELIGIBLE_PAYMENT_PENDING,
    }
}
