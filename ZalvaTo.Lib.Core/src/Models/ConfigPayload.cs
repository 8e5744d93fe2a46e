/*
 * App configuration: dynamic experience payload, minimum app versions, button copy, pages under
 * maintenance and feature flags keyed by FeatureFlagType.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class ConfigPayload
    {
        private Dictionary<FeatureFlagType, bool> _dynamicFeatureFlags;

        [JsonProperty("dePayload")]
        public DynamicExperiencePayload DePayload { get; set; }

        public AppVersion AppVersion { get; set; }

        [JsonProperty("buttonCopy")]
        public string ButtonCopy { get; set; }

        public List<PagesUnderMaintenance> PagesUnderMaintenance { get; set; }
        /// <summary>
        /// The featureFlags object goes through EnumDictionaryConverter; the property just passes
        /// through its backing field.
        /// </summary>
        [JsonProperty("featureFlags")]
        [JsonConverter(typeof(EnumDictionaryConverter))]
        public Dictionary<FeatureFlagType, bool> DynamicFeatureFlags
        {
            get => _dynamicFeatureFlags;
            set => _dynamicFeatureFlags = value;
        }
    }
}
