/*
 * Smaller activation request body with just the enum-named activation type and porting details,
 * the latter omitted from the JSON when null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class ActivationBody
    {
        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivationType Type { get; set; }

        [JsonProperty("portingDetails", NullValueHandling = NullValueHandling.Ignore)]
        public PortingDetails PortingDetails { get; set; }
    }
}
