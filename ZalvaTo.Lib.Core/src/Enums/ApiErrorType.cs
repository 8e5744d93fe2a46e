/*
 * API error codes read through StringToEnumWithNullCheckConverter. Undefined has no EnumMember
 * string and is the zero value; the other members map to uppercase wire strings.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
    public enum ApiErrorType
    {
        Undefined,
        [EnumMember(Value = "INVALID_PHONE")]
        InvalidPhone,

        [EnumMember(Value = "INVALID_MOBILE_NUMBER")]
        InvalidMobileNumber,

        [EnumMember(Value = "INVALID_EMAIL")]
        InvalidEmail
    }
}
