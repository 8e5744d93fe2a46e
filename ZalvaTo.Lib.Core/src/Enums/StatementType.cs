/*
 * Statement kinds for StringEnumConverter. ProRatedRefundBilled has no EnumMember, so it is
 * written by its member name.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StatementType
    {
        [EnumMember(Value = "MRC")]
        MRC,
        [EnumMember(Value = "ADD_DEVICE_PAYMENT")]
        AddDevicePayment,
        [EnumMember(Value = "PLAN_UPGRADE")]
        PlanUpgrade,
        ProRatedRefundBilled
    }
}
