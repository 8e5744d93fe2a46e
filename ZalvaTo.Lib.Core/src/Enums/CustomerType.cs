/*
 * Residential or commercial customer. The enum-level attribute routes its JSON through
 * StringToEnumWithNullCheckConverter.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
    public enum CustomerType
    {
        [EnumMember(Value = "RESIDENTIAL")]
        RESIDENTIAL,
        [EnumMember(Value = "COMMERCIAL")]
        COMMERCIAL
    }
}
