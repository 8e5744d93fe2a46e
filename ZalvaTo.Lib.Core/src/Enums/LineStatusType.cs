/*
 * Line states, each serialized as an upper-case, underscore-separated string.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum LineStatusType
    {
        /// <summary>
        /// All, not Unknown, is value 0, so an unassigned LineStatusType reads as All. Unknown is
        /// the last member.
        /// </summary>
        [EnumMember(Value = "ALL")]
        All,
        [EnumMember(Value = "PROSPECT")]
        Prospect,
        [EnumMember(Value = "ACTIVE")]
        Active,
        [EnumMember(Value = "TEMPORARILY_DEACTIVATED")]
        TemporarilyDeactivated,
        [EnumMember(Value = "DEACTIVATION_PENDING")]
        DeactivationPending,
        [EnumMember(Value = "DEACTIVATED")]
        Deactivated,
        [EnumMember(Value = "CANCELED")]
        Canceled,
        [EnumMember(Value = "ACTIVATION_PENDING")]
        ActivationPending,
        [EnumMember(Value = "ACTIVATION_READY")]
        ActivationReady,
        [EnumMember(Value = "UNKNOWN")]
        Unknown
    }
}
