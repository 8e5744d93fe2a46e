/*
 * Usage kinds. Only Text has an EnumMember, which maps it to SMS_MMS.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum UsageActivityType
    {
        Data,
        SMS,
        MMS,
        Voice,
        [EnumMember(Value = "SMS_MMS")]
        Text
    }
}
