using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Feature flag defaults bundled with the app, read by flag name.
    /// </summary>
    public class EmbeddedFeatureFlagDTO
    {
        [JsonProperty("embeddedFeatureFlags")]
        [JsonConverter(typeof(EnumDictionaryConverter))]
        public Dictionary<FeatureFlagType, bool> EmbeddedFeatureFlags { get; set; }
    }
}
