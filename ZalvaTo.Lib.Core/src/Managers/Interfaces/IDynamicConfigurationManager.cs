/*
 * Holds the dynamic config, which is also fetched asynchronously, answers feature flag lookups by
 * tag and returns the TDCS config. Analytics setup is tracked through a settable flag and a change
 * event.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IDynamicConfigurationManager
    {
        bool AnalyticsAlreadySetup { get; set; }
        DynamicConfig DynamicConfig { get; set; }

        event PropertyChangedEventHandler AnalyticsSetupCompleted;

        bool GetFeatureFlag(FeatureFlagType tag);

        Task<DynamicConfig> GetDynamicConfig();

        TDCSConfig GetTDCSConfig();
    }
}
