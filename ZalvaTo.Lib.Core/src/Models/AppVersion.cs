/*
 * Minimum supported app versions per platform, kept as raw strings, plus a force-update flag bound
 * by its own property name.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class AppVersion
    {
        public bool ForceUpdateViaTDCS { get; set; }

        [JsonProperty("minimumSupportedVersionAndroid")]
        public string Android { get; set; }

        [JsonProperty("minimumSupportedVersionIOS")]
        public string iOS { get; set; }
    }
}
