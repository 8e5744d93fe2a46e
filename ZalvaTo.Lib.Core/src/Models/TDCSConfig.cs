/*
 * Holds a named configuration payload, the names of configs applied to it, and a class code.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class TDCSConfig
    {
        [JsonProperty("config")]
        public ConfigPayload Config { get; set; }

        [JsonProperty("configName")]
        public string ConfigName { get; set; }

        [JsonProperty("appliedConfigs")]
        public string[] AppliedConfigs { get; set; }

        [JsonProperty("classCode")]
        public string ClassCode { get; set; }
    }
}
