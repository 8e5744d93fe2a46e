/*
 * Reads the feature-flag JSON bundled as a manifest resource and deserializes it into an
 * EmbeddedFeatureFlagDTO. The resource is reopened and parsed again on every call.
 */
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class EmbeddedFeatureFlagService : IEmbeddedFeatureFlagService
    {
        public const string EMBEDDED_FEATURE_FLAGS = "ZalvaTo.Lib.Core.Resources.EmbeddedFeatureFlags.json";

        public EmbeddedFeatureFlagDTO GetEmbeddedFeatureFlags()
        {
            // Resolves the assembly that holds the DTO types, and the resource name below must
            // exist in that assembly.
            var assembly = typeof(EmbeddedNavConfigDTO).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream(EMBEDDED_FEATURE_FLAGS);

            string json = "";
            using (var reader = new System.IO.StreamReader(stream))
            {
                json = reader.ReadToEnd();
            }

            return JsonConvert.DeserializeObject<EmbeddedFeatureFlagDTO>(json);
        }
    }
}
