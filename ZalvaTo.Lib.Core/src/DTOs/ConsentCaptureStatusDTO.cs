using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// State of an order's agreement signing, with the page where it is signed.
    /// </summary>
    public class ConsentCaptureStatusDTO
    {
        [JsonProperty("consentStatus"), JsonConverter(typeof(StringEnumConverter))]
        public ConsentStatus ConsentStatus { get; set; }

        [JsonProperty("consentCaptureUrl")]
        public string ConsentCaptureUrl { get; set; }
    }
}
