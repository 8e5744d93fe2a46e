/*
 * Usage scope serialized as DOMESTIC, ILD or IROAM. It matches RecordLogPlanType without the All
 * member, so the same names have different integer values in the two enums.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum UsagePlanType
    {
        [EnumMember(Value = "DOMESTIC")]
        Domestic,
        [EnumMember(Value = "ILD")]
        InternationalLongDistance,
        [EnumMember(Value = "IROAM")]
        InternationalRoaming
    }
}
