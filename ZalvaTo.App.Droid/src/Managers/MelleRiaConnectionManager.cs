/*
 * Answers connection-manager queries for the shared layer and switches the feature on. The
 * availability, running-state and state-exists checks return false. EnableConnectionManager writes
 * an enabled flag to local storage and then calls the instance start hook. Configuration, storage
 * and mock-account dependencies come in through the constructor.
 */
using Android.Telephony;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using System;

namespace ZalvaTo.App.Droid.Managers
{
    public class MelleRiaConnectionManager : IMelleRiaConnectionManager
    {
        /// <summary>
        /// Local storage key for the enabled flag; changing it orphans any values already stored
        /// under the old key.
        /// </summary>
        private const string _connManagerEnabledKey = "MelleRiaConnectionManager:MelleRiaConnectionManagerEnabledKey";

        /// <summary>
        /// The class name, used as the log tag when the property getters catch exceptions.
        /// </summary>
        private readonly string TAG = typeof(MelleRiaConnectionManager).Name;

        private readonly IDynamicConfigurationManager _dynamicConfigurationManager;
        private readonly ILocalStorageManager _localStorageManager;
        private readonly IMockAccountManager _mockAccountManager;

        /// <summary>
        /// Dependencies are injected by the container and none is checked for null, though
        /// EnableConnectionManager tolerates a null storage manager.
        /// </summary>
        public MelleRiaConnectionManager(IDynamicConfigurationManager dynamicConfigurationManager,
                                          ILocalStorageManager localStorageManager,
                                          IMockAccountManager mockAccountManager)
        {
            _dynamicConfigurationManager = dynamicConfigurationManager;
            _localStorageManager = localStorageManager;
            _mockAccountManager = mockAccountManager;
        }

        /// <summary>
        /// Returns false on every path; the catch logs any exception under TAG with the property
        /// name and then also returns false.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                try
                {
                    return false;
                }
                catch (Exception e)
                {
                    Logger.Error(TAG, $"{nameof(IsAvailable)}()", e);
                    return false;
                }
            }
        }

        public bool IsConnectionManagerRunning
        {
            get
            {
                try
                {
                    return false;
                }
                catch (Exception e)
                {
                    // Logs under the label IsCMRunning() rather than the property name, so search
                    // the logs for that text.
                    Logger.Error(TAG, "IsCMRunning()", e);
                    return false;
                }
            }
        }

        public bool ConnectionManagerStateExists()
        {
            return false;
        }

        public bool DetermineConnectionManagerShowHide()
        {
            var isConnecionIndiciatorForced = _mockAccountManager.ConnectionManagerForceDisplay;
            var isFeatureFlagEnabled = _dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.ConnectionManagerShowhideToggle);
            return false;
        }

        public void EnableConnectionManager()
        {
            // Null-conditional write: with no storage manager the flag is not persisted, yet the
            // start hook still runs.
            _localStorageManager?.PutBoolean(_connManagerEnabledKey, true);
            StartConnectionManagerInstance();
        }

        public void StartConnectionManager()
        {
        }

        public void StartConnectionManagerInstance()
        {
        }

        public void StopConnectionManagerInstance()
        {
        }

        private bool DeterminePresenceOfRennotorSimCard()
        {
            var telephonyManager = (TelephonyManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.TelephonyService);
            return string.Equals(telephonyManager.NetworkOperatorName, LocalizedStrings.NetworkOperatorName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
