/*
 * Carries what is needed to port an existing phone number from another carrier: the number itself,
 * identity details, and the old carrier's account, PIN and billing address. Each property maps to
 * a camelCase JSON key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    /// <summary>
    /// Properties left null are left out of the serialized JSON instead of being written as null.
    /// </summary>
    [JsonObject(ItemNullValueHandling =NullValueHandling.Ignore)]
    public class PortingDetails
    {
        [JsonProperty("portTn")]
        public string PortTn { get; set; }

        [JsonProperty("ssnLast4")]
        public string SsnLast4 { get; set; }

        [JsonProperty("einTin")]
        public string EinTin { get; set; }

        [JsonProperty("carrierName")]
        public string CarrierName { get; set; }

        [JsonProperty("carrierAccountFirstname")]
        public string CarrierAccountFirstname { get; set; }

        [JsonProperty("carrierAccountLastname")]
        public string CarrierAccountLastname { get; set; }

        [JsonProperty("carrierAccountNumber")]
        public string CarrierAccountNumber { get; set; }

        [JsonProperty("carrierAccountPin")]
        public string CarrierAccountPin { get; set; }

        [JsonProperty("carrierBillingAddress")]
        public Address CarrierBillingAddress { get; set; }

        [JsonProperty("carrierBusinessName")]
        public string CarrierBusinessName { get; set; }
    }
}
