/*
 * Returns embedded feature flags synchronously as a single DTO.
 */
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IEmbeddedFeatureFlagService
    {
        EmbeddedFeatureFlagDTO GetEmbeddedFeatureFlags();
    }
}
