/*
 * Decides whether the app must be force-updated by checking two sources of a minimum version. One
 * is the AppVersion the caller passes in, and only when its ForceUpdateViaTDCS flag is set. The
 * other is the minimum-version endpoint reached through the repository. Each source is reduced to
 * the version string for the current device platform and compared through AppVersionManager. The
 * two results are combined with OR, and any exception in either check is logged and counts as not
 * outdated.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Base;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class VersionService : BaseService, IVersionService
    {
        private readonly string TAG = typeof(VersionService).Name;

        private readonly IVersionRepository _versionRepository = DependencyContainer.Get<IVersionRepository>();

        public Task<AppVersion> GetMinimumSupportedVersion()
        {
            return _versionRepository.GetMinimumSupportedVersion();
        }

        public async Task<bool> IsAppOutdated(AppVersion appVersion)
        {
            // Determining apps Force Update Flow through the TDCS PreAuth Result
            bool tdcsOutdated = DetermineTDCSForceUpgrade(appVersion);

            // The endpoint is always queried, even when the TDCS check has already returned true.
            bool backendOutdated = await DetermineVersionEndPointForceUpgrade();

            return tdcsOutdated || backendOutdated;
        }

        private bool DetermineTDCSForceUpgrade(AppVersion appVersion)
        {
            try
            {
                // A null appVersion or a false flag skips the TDCS check and yields false.
                if (appVersion?.ForceUpdateViaTDCS ?? false)
                {
                    string minAppVersion = GetMinAppVersionBasingOnPlatform(appVersion);
                    return AppVersionManager?.IsAppOutdated(minAppVersion) ?? false;
                }
            }
            catch(Exception ex)
            {
                Logger.Error(TAG, "DetermineTDCSForceUpgrade() Failed, ", ex);
            }

            return false;
        }

        private async Task<bool> DetermineVersionEndPointForceUpgrade()
        {
            try
            {
                AppVersion apiResult = await GetMinimumSupportedVersion();

                string minAppVersion = GetMinAppVersionBasingOnPlatform(apiResult);

                // A null AppVersionManager counts as not outdated. A null API result throws inside
                // GetMinAppVersionBasingOnPlatform; the catch below turns that into false.
                return AppVersionManager?.IsAppOutdated(minAppVersion) ?? false;
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "DetermineVersionEndPointForceUpgrade() Failed, ", ex);
            }

            return false;
        }

        /// <summary>
        /// NotSetYet and any unlisted platform give an empty string. This value then goes to
        /// AppVersionManager.IsAppOutdated.
        /// </summary>
        private string GetMinAppVersionBasingOnPlatform(AppVersion appVersion)
        {
            switch (DeviceManager.Platform)
            {
                case DeviceOSType.Android:
                    {
                        return appVersion.Android;
                    }
                case DeviceOSType.IOS:
                    {
                        return appVersion.iOS;
                    }
                case DeviceOSType.NotSetYet:
                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
