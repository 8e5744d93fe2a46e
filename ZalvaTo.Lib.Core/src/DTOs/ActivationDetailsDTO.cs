using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Activation choices saved for a line: new or ported number, and the porting details.
    /// </summary>
    public class ActivationDetailsDTO
    {
        [JsonProperty("type"), JsonConverter(typeof(StringEnumConverter))]
        public ActivationType Type { get; set; }

        [JsonProperty("customerType")]
        public CustomerType CustomerType { get; set; }

        [JsonProperty("portingDetails")]
        public PortingDetails PortingDetails { get; set; }
    }
}
