/*
 * Answers app-version questions for the Android app. The constructor reads the installed version
 * name once and keeps only its first major.minor.patch part. IsAppUpdated compares that version
 * with the one held in the session cache. IsAppOutdated compares it with a minimum supported
 * version, either fetched from a lazily resolved version service or passed in by the caller.
 * Failures in these checks are logged, sent to analytics and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content.PM;
using Microsoft.AppCenter.Analytics;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using Xamarin.Essentials;

namespace ZalvaTo.App.Droid.Managers
{
    public class AppVersionManager : IAppVersionManager
    {
        private static readonly string TAG = typeof(AppVersionManager).Name;

        /// <summary>
        /// The single session-cache key under which CachedAppVersion is stored and read.
        /// </summary>
        private const string AppVersionKey = "AppVersionManager:AppVersion";

        private IVersionService _versionService;

        private readonly IConfigurationManager _configurationManager;
        private readonly Managers.Interfaces.IApplicationManager _applicationManager;
        private readonly ICacheProvider _sessionCache;

        public AppVersionManager(IConfigurationManager configurationManager, Interfaces.IApplicationManager applicationManager, ICacheManager cacheManager)
        {
            _configurationManager = configurationManager;
            _applicationManager = applicationManager;
            _sessionCache = cacheManager.SessionCache;

            // Worked out once at construction, so the application manager must already hold the
            // Application here. Later version changes are not picked up by this instance.
            CurrentAppVersion = GetAppVersion();
        }

        public string UpdateAppUrl => _configurationManager.SMAGooglePlayStoreUrl;

        public string CurrentAppVersion { get; }

        /// <summary>
        /// Unlike CurrentAppVersion, this is read from the package manager again on every access.
        /// </summary>
        public string CurrentBuildVersion => _applicationManager.Application.PackageManager.GetPackageInfo(_applicationManager.Application.PackageName, 0).VersionCode.ToString();

        public bool IsAppUpdated()
        {
            var isAppUpdated = false;

            // The first check in a session stores the current version, so that call compares the
            // current version with itself.
            if (string.IsNullOrEmpty(CachedAppVersion))
            {
                //Set cache value if empty
                CachedAppVersion = CurrentAppVersion;
            }

            try
            {
                isAppUpdated = AppVersionUtil.IsUpdated(CurrentAppVersion, CachedAppVersion);
            }
            catch (Exception ex)
            {
                string localTag = "Droid.AppVersionManager - IsAppUpdated";
                Analytics.TrackEvent(localTag, new Dictionary<string, string> { { "Exception is ", ex.ToString() } });
                Logger.Error(TAG, $"IsAppUpdated() Failed: ", ex);
            }
            
            return isAppUpdated;
        }

        public async System.Threading.Tasks.Task<bool> IsAppOutdated()
        {
            var isAppOutDated = false;

            try
            {
                // The service is resolved through the VersionService property on first use. A
                // failed fetch, or a missing Android field, goes to the catch block and the result
                // is false.
                var minimumSupportedVersion = await VersionService.GetMinimumSupportedVersion();
                isAppOutDated = AppVersionUtil.IsOutdated(CurrentAppVersion, minimumSupportedVersion.Android);
            }
            catch (Exception ex)
            {
                string localTag = "Droid.AppVersionManager - IsAppOutdated";
                Analytics.TrackEvent(localTag, new Dictionary<string, string> { { "Exception is ", ex.ToString() } });
                Logger.Error(TAG, $"IsAppOutdated() Failed: ", ex);
            }

            return isAppOutDated;
        }

        /// <summary>
        /// Return true if CURRENT is less than MIN_SUPPORTED_VERSION
        /// </summary>
        /// <param name="minAppVersion">Version string.</param>
        public bool IsAppOutdated(string minAppVersion)
        {
            // A null, empty or blank minimum returns false without calling AppVersionUtil.
            return !string.IsNullOrWhiteSpace(minAppVersion) && AppVersionUtil.IsOutdated(CurrentAppVersion, minAppVersion);
        }

        private IVersionService VersionService
        {
            get
            {
                // Resolved from the dependency container on first access rather than in the
                // constructor, then kept for later calls.
                if (_versionService == null)
                {
                    _versionService = DependencyContainer.Get<IVersionService>();
                }

                return _versionService;
            }
            set => _versionService = value;
        }

        public string CachedAppVersion
        {
            // Both accessors go straight to the session cache, so the value lives only as long as
            // that cache holds it.
            get { return _sessionCache.GetObject<string>(AppVersionKey); }
            set { _sessionCache.InsertObject(AppVersionKey, value); }
        }

        public IForceAppUpdateHandler ForceAppUpdateHandler { get; set; }

        private string GetAppVersion()
        {
            string version = _applicationManager.Application.PackageManager.GetPackageInfo(_applicationManager.Application.PackageName, 0).VersionName.ToString();

            // Picks the first three dot-separated digit groups: a version name of "4.12.3-beta
            // (build 7)" gives "4.12.3". When nothing matches, Match.ToString returns an empty
            // string.
            Match x = Regex.Match(version, @"(\d+)\.(\d+)\.(\d+)");

            return x.ToString();
        }
    }

}
