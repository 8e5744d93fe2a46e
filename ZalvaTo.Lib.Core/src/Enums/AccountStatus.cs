/*
 * Account states mapped to uppercase wire strings by EnumMember. These take effect only with a
 * converter that reads EnumMember, such as Newtonsoft's StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum AccountStatus
    {
        [EnumMember(Value = "PROSPECT")]
        Prospect,
        [EnumMember(Value = "ACTIVE")]
        Active,
        [EnumMember(Value = "SUSPENDED")]
        Suspended,
        [EnumMember(Value = "DEACTIVATED")]
        Deactivated,
        [EnumMember(Value = "PENDING")]
        Pending
    }
}
