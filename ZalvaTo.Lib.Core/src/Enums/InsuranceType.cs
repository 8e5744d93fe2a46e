/*
 * Protection product kind, serialized by StringEnumConverter as the member names themselves.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum InsuranceType
    {
        PROTECTION_PLAN,
        SERVICE_CONTRACT,
        INSURANCE
    }
}
