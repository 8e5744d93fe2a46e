/*
 * Extends BaseDevice with SIM, lock, porting-error and status fields read from JSON. The two
 * status enums are carried as their member names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class DeviceV2 : BaseDevice
    {
        [JsonProperty("simPreInstalled")]
        public bool SimPreInstalled { get; set; }

        [JsonProperty("isLocked")]
        public bool IsLocked { get; set; }

        [JsonProperty("portingErrorCode")]
        public string PortingErrorCode { get; set; }

        /// <summary>
        /// Nullable, so a missing activationStatus stays null; LineStatus below is not nullable and
        /// falls back to its enum's zero value.
        /// </summary>
        [JsonProperty("activationStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Enums.ActivationStatusType? ActivationStatus { get; set; }

        [JsonProperty("lineStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public Enums.LineStatusType LineStatus { get; set; }
    }
}
