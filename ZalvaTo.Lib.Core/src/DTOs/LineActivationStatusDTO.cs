using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Current activation state of a line, polled while an activation runs.
    /// </summary>
    public class LineActivationStatusDTO
    {
        [JsonProperty("activationStatus"), JsonConverter(typeof(StringEnumConverter))]
        public ActivationStatusType? ActivationStatusType { get; set; }

        [JsonProperty("callToActivate")]
        public bool CallToActivate { get; set; }

        [JsonProperty("portingErrorCode")]
        public string PortingErrorCode { get; set; }
    }
}
