/*
 * One device on a prospect's order, keyed in JSON by camelCase names. It holds identifiers such as
 * SKU, IMEI and ICCID, activation state and errors, financing, upgrade and 5G flags, and any
 * attached insurance plan.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;
namespace ZalvaTo.Lib.Core.Models
{
    public class ProspectDevice
    {
        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("imei")]
        public string IMEI { get; set; }

        [JsonProperty("iccId")]
        public string ICCID { get; set; }

        [JsonProperty("deviceDescription")]
        public string DeviceDescription { get; set; }

        [JsonProperty("activationError")]
        public string ActivationError { get; set; }

        [JsonProperty("isFinanced")]
        public bool IsFinanced { get; set; }

        [JsonProperty("isXMPP")]
        public bool IsXMPP { get; set; }

        [JsonProperty("isUpgrade")]
        public bool IsUpgrade { get; set; }

		[JsonProperty("is5G")]
		public bool Is5G { get; set; }

        /// <summary>
        /// Reads and writes the activation status as the enum member's name, not its number.
        /// </summary>
        [JsonProperty("activationStatus")]
        [JsonConverter(typeof(StringEnumConverter))]
        public NdelProspectDeviceActivationStatus ActivationStatus { get; set; }

        /// <summary>
        /// The JSON key "insurancePlan" fills this property, whose C# name starts with a lowercase
        /// letter. Any code that refers to it must use that exact spelling.
        /// </summary>
        [JsonProperty("insurancePlan")]
        public InsurancePlanInfo insurancePlanInfo { get; set; }
    }
}
