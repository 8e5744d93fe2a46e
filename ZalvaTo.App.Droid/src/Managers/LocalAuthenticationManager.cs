/*
 * Tracks whether the app may use biometric login on Android by combining what the device reports
 * through the biometric manager with flags kept in ILocalStorageManager. Enrollment, the "don't
 * ask again" choice, the auto-prompt cancel count and the changed-biometrics flag are written
 * through on every set, so they persist between runs. The constructor works out
 * ShouldAutoPromptBiometricsLogin once, and that can call GetBiometricStateType. That method
 * checks device support, device enrollment and the stored flags. Last, it tries to load the key
 * and initialise the cipher, and it marks biometrics as altered if that fails.
 * SetupBiometricPrompt then passes the manager's cipher to a new prompt.
 */
using Akavache;
using Android;
using Android.Content;
using Java.Lang;
using Java.Security;
using ZalvaTo.App.Droid.Biometrics;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;

namespace ZalvaTo.App.Droid.Managers
{
    public class LocalAuthenticationManager : Java.Lang.Object, ILocalAuthenticationManager
    {
        /// <summary>
        /// States in which auto-prompting is allowed, checked by DoBiometricsStatesMatch; the
        /// DISABLED_IN_SYSTEM and ALTERED_IN_SYSTEM states are left out, so either of them blocks
        /// the auto-prompt.
        /// </summary>
        private readonly List<BiometricStateType> _biometricMatchingStates = new List<BiometricStateType>{
            BiometricStateType.BIOMETRICS_NOT_ENROLLED_IN_APP,
            BiometricStateType.BIOMETRICS_NOT_SETUP_IN_SYSTEM,
            BiometricStateType.BIOMETRICS_VALID_IN_SYSTEM
        };

        private const string TAG = "Droid.LocalAuthenticationManager";

        private const string EnrolledInBiometricsKey = "EnrolledInBiometrics";
        private const string BiometricsHasChangedKey = "BiometricsHasChanged";
        private const string DontAskAgainRequestedKey = "DontAskAgainRequested";
        /// <summary>
        /// nameof makes the stored key the identifier's own text, so renaming this constant changes
        /// the key and drops any count already saved under the old name.
        /// </summary>
        private const string AutoPromptBiometricCancelledCountKey = nameof(AutoPromptBiometricCancelledCountKey);

        private readonly IDeviceManager _deviceManager;
        private readonly ILocalStorageManager _localStorageManager;
        private readonly MelleRiaDroidBiometricManager _biometricManager;

        public LocalAuthenticationManager(IDeviceManager deviceManager, ILocalStorageManager localStorageManager)
        {
            _deviceManager = deviceManager;
            _localStorageManager = localStorageManager;
            _biometricManager = new MelleRiaDroidBiometricManager();
            // Computed once here and only changed afterwards by assignment. The && chain
            // short-circuits: if the device has no biometrics or the user never enrolled in the
            // app, GetBiometricStateType is not run, so the keystore is not touched and
            // BiometricsChangedInDevice is not written.
            ShouldAutoPromptBiometricsLogin = HasBiometricAuthenticationPolicyEnabled() && EnrolledInBiometricsInApp && DoBiometricsStatesMatch();
        }

        public bool HasDeviceOwnerAuthenticationPolicyEnabled()
        {
            // Device-owner authentication here means only that a screen lock PIN is set.
            return _biometricManager.HasScreenLockPin();
        }

        public bool HasBiometricAuthenticationPolicyEnabled(bool disregardLockout = false)
        {
            // The result depends only on whether biometrics are enrolled on the device.
            return _biometricManager.HasBiometricsEnrolledOnDevice();
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public bool ShouldPromptToEnrollInBiometrics { get; set; }
        public bool ShouldAutoPromptBiometricsLogin { get; set; }
        public bool DontAskAgain
        {
            get { return _localStorageManager.GetBoolean(DontAskAgainRequestedKey, false); }
            set { _localStorageManager.PutBoolean(DontAskAgainRequestedKey, value); }
        }
        public int AutoPromptBiometricCancelledCount
        {
            get { return _localStorageManager.GetInt(AutoPromptBiometricCancelledCountKey, 0); }
            set { _localStorageManager.PutInt(AutoPromptBiometricCancelledCountKey, value); 
                // Stores the new count, then turns DontAskAgain on once the stored count reaches
                // 3. For example, the third cancel stores 3 and sets the flag. Because the old
                // value is ORed in, lowering the count later does not clear DontAskAgain; setting
                // EnrolledInBiometricsInApp to false is what resets both.
                DontAskAgain = DontAskAgain || _localStorageManager.GetInt(AutoPromptBiometricCancelledCountKey, 0) >= 3; }
        }
        public bool BiometricsChangedInDevice
        {
            get { return _localStorageManager.GetBoolean(BiometricsHasChangedKey, false); }
            set { _localStorageManager.PutBoolean(BiometricsHasChangedKey, value); }
        }
        public bool EnrolledInBiometricsInApp
        {
            get { return _localStorageManager.GetBoolean(EnrolledInBiometricsKey, false); }
            set
            {
                // Enabling first asks the biometric manager to save the current biometrics and
                // then stores the flag. Enabling does not clear BiometricsChangedInDevice, so
                // GetBiometricStateType keeps returning ALTERED until that flag is set to false.
                if (value)
                {
                    _biometricManager.SaveBiometrics();
                }

                if (value == false)
                {
                    // Disabling resets both prompt-suppression values. Setting the count to 0
                    // re-evaluates DontAskAgain as false || 0 >= 3, so it stays false.
                    DontAskAgain = false;
                    AutoPromptBiometricCancelledCount = 0;
                }

                _localStorageManager.PutBoolean(EnrolledInBiometricsKey, value);
            }
        }

        public LocalAuthenticationType GetLocalAuthenticationType(bool disregardLockout = true)
        {
            // Biometrics win over a PIN, so a device with both reports AndroidBiometrics; Pin is
            // returned only when no biometrics are enrolled.
            if (_biometricManager.HasBiometricsEnrolledOnDevice())
            {
                return LocalAuthenticationType.AndroidBiometrics;
            }
            if (_biometricManager.HasScreenLockPin())
            {
                return LocalAuthenticationType.Pin;
            }
            return LocalAuthenticationType.None;
        }

        public string GetLocalAuthenticationTypeForOS()
        {
            var identityCheckMethod = GetLocalAuthenticationType();
            // Only biometrics get their own label; Pin and None both fall through to
            // Biometrics_None.
            switch (identityCheckMethod)
            {
                case LocalAuthenticationType.AndroidBiometrics:
                    return Lib.Core.Resources.LocalizedStrings.Biometrics_Android_Biometrics;
                default:
                    return Lib.Core.Resources.LocalizedStrings.Biometrics_None;
            }
        }

        public string GetBiometricImageName()
        {
            if (GetLocalAuthenticationType() == LocalAuthenticationType.AndroidBiometrics)
            {
                return "id_touch";
            }

            // An empty string means there is no biometric image to show.
            return string.Empty;
        }

        public BiometricStateType GetBiometricStateType()
        {
            Dictionary<string, string> exceptionDictionary = new Dictionary<string, string>();
            // Order matters. An app-enrolled user who has removed every device biometric gets
            // DISABLED. Someone who never enrolled in the app and has no device biometrics gets
            // NOT_SETUP. A stored altered flag is checked before app enrollment, so it wins over
            // NOT_ENROLLED_IN_APP.
            if (!_biometricManager.BiometricsSupportedOnDevice())
            {
                return BiometricStateType.BIOMETRICS_NOT_SETUP_IN_SYSTEM;
            }
            else if (EnrolledInBiometricsInApp && !_biometricManager.HasBiometricsEnrolledOnDevice())
            {
                return BiometricStateType.BIOMETRICS_DISABLED_IN_SYSTEM;
            }
            else if (!_biometricManager.HasBiometricsEnrolledOnDevice())
            {
                return BiometricStateType.BIOMETRICS_NOT_SETUP_IN_SYSTEM;
            }
            else if (BiometricsChangedInDevice)
            {
                return BiometricStateType.BIOMETRICS_ALTERED_IN_SYSTEM;
            }
            else if (!EnrolledInBiometricsInApp)
            {
                return BiometricStateType.BIOMETRICS_NOT_ENROLLED_IN_APP;
            }

            try
            {
                // Only reached when the device has biometrics, the user enrolled in the app and no
                // change has been recorded. If the key is missing or can no longer be used, one of
                // these calls throws, and that case is handled below instead of returning VALID.
                _biometricManager.GetKeyStore().Load(null);
                var key = _biometricManager.GetKeyStore().GetKey(_biometricManager.GetKey(), null);
                _biometricManager.GetCipher().Init(Javax.Crypto.CipherMode.EncryptMode, key);
                return BiometricStateType.BIOMETRICS_VALID_IN_SYSTEM;
            }
            catch (KeyStoreException keyStoreException)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- KeyStoreException ", keyStoreException);
                exceptionDictionary.Add(nameof(KeyStoreException), keyStoreException.ToString());
            }
            catch (Java.Security.Cert.CertificateException certificateException)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- CertificateException ", certificateException);
                exceptionDictionary.Add(nameof(Java.Security.Cert.CertificateException), certificateException.ToString());
            }
            catch (UnrecoverableKeyException unrecoverableKeyException)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- UnrecoverableKeyException ", unrecoverableKeyException);
                exceptionDictionary.Add(nameof(UnrecoverableKeyException), unrecoverableKeyException.ToString());
            }
            catch (Java.IO.IOException iOException)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- IOException ", iOException);
                exceptionDictionary.Add(nameof(Java.IO.IOException), iOException.ToString());
            }
            catch (NoSuchAlgorithmException noSuchAlgorithmException)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- NoSuchAlgorithmException ", noSuchAlgorithmException);
                exceptionDictionary.Add(nameof(NoSuchAlgorithmException), noSuchAlgorithmException.ToString());
            }
            catch (InvalidKeyException invalidKeyException)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- InvalidKeyException ", invalidKeyException);
                exceptionDictionary.Add(nameof(InvalidKeyException), invalidKeyException.ToString());
            }
            catch (Java.Lang.Exception ex)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- Java.Lang.Exception ", ex);
                exceptionDictionary.Add(nameof(Java.Lang.Exception), ex.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.Debug(TAG, "Failed to init Cipher -- System.Exception ", ex);
                exceptionDictionary.Add("System.Exception", ex.ToString());
            }

            // This point is reached only after a caught exception, so the dictionary holds that
            // one exception's entry for the analytics event.
            if (exceptionDictionary.Count > 0)
            {
                Analytics.TrackEvent("GetBiometricStateType() - Exception", exceptionDictionary);
            }

            // Persisting the flag makes later calls return ALTERED from the earlier branch without
            // touching the keystore again. That also keeps DoBiometricsStatesMatch false until the
            // flag is cleared.
            BiometricsChangedInDevice = true;
            return BiometricStateType.BIOMETRICS_ALTERED_IN_SYSTEM;
        }

        public void SetupBiometricPrompt(Lib.Core.Converters.IBiometricPromptCallBack biometricPromptCallBack)
        {
            // Builds a new prompt on each call with the caller's callback and the device manager,
            // then hands it the biometric manager's cipher.
            var biometricPrompt = new Biometrics.MelleRiaBiometricPrompt(biometricPromptCallBack, _deviceManager);
            biometricPrompt.AuthenticateViaBiometrics(_biometricManager.GetCipher());
        }

        public void ClearOldBiometricsState()
        {
        }

        private bool DoBiometricsStatesMatch()
        {
            // Unsupported devices return false without computing the state; otherwise the state
            // must be one of _biometricMatchingStates.
            if (!_biometricManager.BiometricsSupportedOnDevice())
            {
                return false;
            }
            if (_biometricMatchingStates.Contains(GetBiometricStateType()))
            {
                return true;
            }
            return false;
        }
    }
}
