/*
 * Record log plan filter. All is value 0 and has no EnumMember, unlike the three plan scopes.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum RecordLogPlanType
    {
        All,
        [EnumMember(Value = "DOMESTIC")]
        Domestic,
        [EnumMember(Value = "ILD")]
        InternationalLongDistance,
        [EnumMember(Value = "IROAM")]
        InternationalRoaming
    }
}
