using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IEmbeddedFeatureFlagService
    {
        /// <summary>
        /// Reads the feature flags embedded in the app.
        /// </summary>
        EmbeddedFeatureFlagDTO GetEmbeddedFeatureFlags();
    }
}
