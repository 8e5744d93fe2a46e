/*
 * Charge categories TAX, FEE, OTHER and CREDIT. They are read and written by StringEnumConverter
 * through EnumMember strings equal to the member names.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OtherChargeType
    {
        [EnumMember(Value = "TAX")]
        TAX,
        [EnumMember(Value = "FEE")]
        FEE,
        [EnumMember(Value = "OTHER")]
        OTHER,
        [EnumMember(Value = "CREDIT")]
        CREDIT 
    }
}
