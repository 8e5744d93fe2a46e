/*
 * Request body for activating a line, naming the activation and customer types as enum strings
 * along with device identifiers, optional porting details and a business name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class ActivateLineBody
    {
        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivationType Type { get; set; }

        [JsonProperty("deviceSku")]
        public string DeviceSku { get; set; }

        [JsonProperty("deviceImei")]
        public string DeviceImei { get; set; }

        /// <summary>
        /// When null, the portingDetails key is left out of the JSON entirely instead of being sent
        /// as null.
        /// </summary>
        [JsonProperty("portingDetails", NullValueHandling = NullValueHandling.Ignore)]
        public PortingDetails PortingDetails { get; set; }

        [JsonProperty("customerType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public CustomerType CustomerType { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }
    }
}
