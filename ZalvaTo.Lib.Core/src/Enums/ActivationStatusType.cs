/*
 * Defines the activation states, giving each member an implicit integer value in declaration order
 * and a wire string through its EnumMember attribute.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    /// <summary>
    /// The EnumMember values are the wire strings. NotAvailable is first, so it is the default
    /// value.
    /// </summary>
    public enum ActivationStatusType
    {
        [EnumMember(Value = "NOT_AVAILABLE")]
        NotAvailable,

        [EnumMember(Value = "ERROR")]
        Error,

        [EnumMember(Value = "CANCELLED")]
        Cancelled,

        [EnumMember(Value = "PENDING")]
        Pending,

        [EnumMember(Value = "PORTING_PENDING")]
        PortingPending,

        [EnumMember(Value = "COMPLETED")]
        Completed,
        /// <summary>
        /// Implicit values continue in declaration order: Completed is 5, so Prospect is 6, and
        /// inserting a member above any entry renumbers every one after it.
        /// </summary>
        [EnumMember(Value = "PROSPECT")]
        Prospect,
        [EnumMember(Value = "ACTIVATION_READY")]
        ActivationReady,
        [EnumMember(Value = "ACTIVATION_PENDING")]
        ActivationPending,
        [EnumMember(Value = "TEMPORARILY_DEACTIVATED")]
        TemporarilyDeactivated,
        [EnumMember(Value = "DEACTIVATION_PENDING")]
        DeactivationPending,
        [EnumMember(Value = "NDEL_PENDING_PARENT")]
        NdelPendingParent,
        /// <summary>
        /// As the last member, NdelPendingChild holds the highest value, 12.
        /// </summary>
        [EnumMember(Value = "NDEL_PENDING_CHILD")]
        NdelPendingChild
    }
}
