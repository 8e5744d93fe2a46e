/*
 * Holds feature flags and the remote TDCS configuration, with flags starting from the embedded set
 * at construction. GetDynamicConfig fetches the TDCS config, pre-auth or post-auth depending on
 * login state, and for pre-auth responses merges the remote flags over the embedded ones.
 * GetFeatureFlag reads whichever dictionary is current. Separately, when analytics reports ready,
 * device data is copied into the device manager and AnalyticsSetupCompleted fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Events;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    public class DynamicConfigurationManager : IDynamicConfigurationManager
    {
        #region private variables
        private Dictionary<FeatureFlagType, bool> _featureFlags;
        private ITDCSService _tdcsService;

        private readonly string TAG = typeof(DynamicConfigurationManager).Name;
        /// <summary>
        /// These collaborators are resolved from the container when an instance is created, so the
        /// container needs to be built by then.
        /// </summary>
        private readonly IDeviceManager _deviceManager = DependencyContainer.Get<IDeviceManager>();
        private readonly IAnalyticsManager _analyticsManager = DependencyContainer.Get<IAnalyticsManager>();
        private readonly IEmbeddedFeatureFlagService _embeddedFeatureFlagService = DependencyContainer.Get<IEmbeddedFeatureFlagService>();
        private readonly IAuthenticationManager _authenticationManager = DependencyContainer.Get<IAuthenticationManager>();
        #endregion

        #region public properties
        public event PropertyChangedEventHandler AnalyticsSetupCompleted;
        public bool AnalyticsAlreadySetup { get; set; } = false;

        public DynamicConfig DynamicConfig { get; set; } = null;
        #endregion
        public DynamicConfigurationManager()
        {
            // Subscribing here lets device details from analytics update the device manager fields
            // that GetDynamicConfig later sends to TDCS.
            _analyticsManager.ReadyStatusChanged += AnalyticsReady;
            _featureFlags = _embeddedFeatureFlagService.GetEmbeddedFeatureFlags().EmbeddedFeatureFlags;
        }

        #region public methods
        public bool GetFeatureFlag(FeatureFlagType tag)
        {
            // Flags default to on: a null or empty dictionary, or a tag absent from it, returns
            // true.
            if (_featureFlags == null || _featureFlags.Count == 0 || !_featureFlags.ContainsKey(tag))
            {
                return true;
            }
            else
            {
                return _featureFlags[tag];
            }
        }

        /// <summary>
        /// Each call replaces DynamicConfig with a fresh default instance. If the TDCS request
        /// throws, the caller receives that empty default and flags revert to the embedded set.
        /// </summary>
        public async Task<DynamicConfig> GetDynamicConfig()
        {
            //Default DynamicConfig
            DynamicConfig = new DynamicConfig();
            try
            {
                // Call into TDCS Config
                var shouldUpdateFeatureFlags = false;
                TDCSConfig tdcsConfig;
                // A logged-in user, with both account GUID and partner type present, gets the
                // post-auth config. Otherwise the pre-auth request is made, and only that path
                // marks flags for merging.
                if(_authenticationManager.AccountGuid != null && _authenticationManager.PartnerType != null)
                {
                    var accountGuid = _authenticationManager.AccountGuid;
                    var partnerType = _authenticationManager.PartnerType;
                    tdcsConfig = await TDCSService.GetTDCSPostAuthConfig(_deviceManager.ClientType, _deviceManager.GetDeviceId(), _deviceManager.AppVersion, _deviceManager.Platform.ToString(), _deviceManager.OSVersion, _deviceManager.GetAPIKey(), accountGuid, partnerType);
                } else
                {
                    tdcsConfig = await TDCSService.GetTDCSPreAuthConfig(_deviceManager.ClientType, _deviceManager.GetDeviceId(), _deviceManager.AppVersion, _deviceManager.Platform.ToString(), _deviceManager.OSVersion, _deviceManager.GetAPIKey());
                    shouldUpdateFeatureFlags = true;
                }
                DynamicConfig.TdcsConfig = tdcsConfig;

                // Tag update failures are caught here so they cannot skip the flag merge below or
                // reset flags through the outer catch.
                try
                {
                    _analyticsManager.UpdateExperimentTags(GetTDCSConfig());
                }
                catch (Exception e)
                {
                    Logger.Error(TAG,"GetDynamicConfig() Inner Try/Catch block", e);
                }

                //merge the TDCS feature flags into the embedded ones
                //only for requests that don't contain a user
                if(shouldUpdateFeatureFlags)
                {
                    _featureFlags = GenerateFeatureFlags();
                }
            }
            catch (Exception e)
            {
                _featureFlags = _embeddedFeatureFlagService.GetEmbeddedFeatureFlags().EmbeddedFeatureFlags;
                Logger.Error(TAG, "GetDynamicConfig() Failed: ", e);
            }
            return DynamicConfig;
        }

        #endregion

        #region private properties
        /// <summary>
        /// Resolves the TDCS service on first use and reuses it afterwards.
        /// </summary>
        private ITDCSService TDCSService
        {
            get
            {
                if (_tdcsService == null)
                {
                    _tdcsService = DependencyContainer.Get<ITDCSService>();
                }

                return _tdcsService;
            }
        }
        #endregion

        #region private methods
        public TDCSConfig GetTDCSConfig()
        {
            return DynamicConfig?.TdcsConfig;
        }

        private Dictionary<FeatureFlagType, bool> GenerateFeatureFlags()
        {
            Dictionary<FeatureFlagType, bool> tdcsFlags = DynamicConfig?.TdcsConfig?.Config?.DynamicFeatureFlags;
            Dictionary<FeatureFlagType, bool> embeddedFlags = _embeddedFeatureFlagService.GetEmbeddedFeatureFlags().EmbeddedFeatureFlags;

            // If TDCS sent no flags, the embedded set is used unchanged.
            if (tdcsFlags == null || !tdcsFlags.Any())
            {
                return embeddedFlags;
            }

            // allFlags is the same dictionary object as embeddedFlags, so overrides are written
            // into the dictionary the embedded service returned.
            Dictionary<FeatureFlagType, bool> allFlags = embeddedFlags;

            tdcsFlags.ToList().ForEach(tdcsKvp =>
            {
                // Only keys already embedded are overridden. For example, embedded {A:true,
                // B:false} with TDCS {B:true, C:false} yields {A:true, B:true}, and C is only
                // logged.
                if (embeddedFlags.ContainsKey(tdcsKvp.Key))
                {
                    allFlags.Remove(tdcsKvp.Key);
                    allFlags.Add(tdcsKvp.Key, tdcsKvp.Value);
                }
                else
                {
                    Logger.Debug(TAG, $"TDCS is returning an unfamiliar feature flag.  Please check that embedded Feature Flags contain {tdcsKvp.Key}");
                }
            });

            return allFlags;
        }

        /// <summary>
        /// Copies app version, platform, client type and OS version from the analytics device data;
        /// these are the values GetDynamicConfig passes to TDCS.
        /// </summary>
        private void AnalyticsReady(AnalyticsReadyEventArgs e)
        {
            Logger.Debug(TAG, "DynamicConfigurationManager: Analytics Ready");

            _deviceManager.AppVersion = e.DeviceData.AppVersion;
            _deviceManager.Platform = e.DeviceData.Platform;
            _deviceManager.ClientType = e.DeviceData.ClientType;
            _deviceManager.OSVersion = e.DeviceData.OSVersion;

            NotifyAnalyticsSetupReady();

            Logger.Debug(TAG, "DynamicConfigurationManager: Retrieving Dynamic Configuration");
        }

        private void NotifyAnalyticsSetupReady()
        {
            // The flag is set before the event fires, so handlers and later callers that missed
            // the event see setup as complete. The event is raised with a null sender and null
            // args.
            AnalyticsAlreadySetup = true;
            AnalyticsSetupCompleted?.Invoke(null, null);
        }
        #endregion
    }
}
