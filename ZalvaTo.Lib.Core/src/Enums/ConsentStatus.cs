/*
 * Consent states Pending, Viewed and Completed, each serialized as its upper-case name.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum ConsentStatus
    {
        [EnumMember(Value = "PENDING")]
        Pending,
        [EnumMember(Value = "VIEWED")]
        Viewed,
        [EnumMember(Value = "COMPLETED")]
        Completed
    }
}
