/*
 * Device activation states NotStarted, Started and Failed, serialized in upper case with
 * underscores.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum NdelProspectDeviceActivationStatus
    {
        [EnumMember(Value = "NOT_STARTED")]
        NotStarted,
        [EnumMember(Value = "STARTED")]
        Started,
        [EnumMember(Value = "FAILED")]
        Failed
    }
}
