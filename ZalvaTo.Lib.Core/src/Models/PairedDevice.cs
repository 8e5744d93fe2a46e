/*
 * Maps a paired device from JSON: line identity, device ID, brand, model, image URL and device
 * type. The line name is kept raw and decoded when read.
 */
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class PairedDevice
    {
        /// <summary>
        /// Private, yet bound to lineName because the JsonProperty attribute opts it in.
        /// </summary>
        [JsonProperty("lineName")]
        string _lineName { get; set; }
        /// <summary>
        /// URL-decodes on every read, so a stored "Watch%20One" reads back as "Watch One"; setting
        /// stores the value as given.
        /// </summary>
        public string LineName { get
            {
                return HttpUtility.UrlDecode(_lineName);
            } set => _lineName = value;
        }
        [JsonProperty("lineId")]
        public string LineId { get; set; }
        [JsonProperty("lineNumber")]
        public string LineNumber { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }
        [JsonProperty("brand")]
        public string Brand { get; set; }
        [JsonProperty("model")]
        public string Model { get; set; }
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
        [JsonProperty("deviceType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PhysicalDeviceType DeviceType { get; set; }
    }
}
