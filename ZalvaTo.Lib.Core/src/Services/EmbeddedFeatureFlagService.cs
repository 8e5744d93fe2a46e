/*
 * Reads the feature flag JSON embedded in the assembly that defines EmbeddedNavConfigDTO and
 * deserializes it with Newtonsoft.Json on every call, with no caching.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using System.IO;
using System.Reflection;

namespace ZalvaTo.Lib.Core.Services
{
    public class EmbeddedFeatureFlagService: IEmbeddedFeatureFlagService
    {
        private const string EMBEDDED_FEATURE_FLAGS = "ZalvaTo.Lib.Core.Resources.EmbeddedFeatureFlags.json";
        public EmbeddedFeatureFlagDTO GetEmbeddedFeatureFlags()
        {
            // Assembly to get embedded EmbeddedFeatureFlags.json file
            var assembly = typeof(EmbeddedNavConfigDTO).GetTypeInfo().Assembly;
            // An unknown resource name gives a null stream, which makes the StreamReader
            // constructor throw ArgumentNullException; nothing is caught here.
            Stream stream = assembly.GetManifestResourceStream(EMBEDDED_FEATURE_FLAGS);
            var response = string.Empty;
            using (var reader = new StreamReader(stream))
            {
                response = reader.ReadToEnd();
            }
            var embeddedFeatureFlags = JsonConvert.DeserializeObject<EmbeddedFeatureFlagDTO>(response);
            return embeddedFeatureFlags;
        }
    }
}
