/*
 * Checks whether the device can do biometrics and has a secure lock screen, and creates an AES key
 * in the Android keystore that can only be used after the user authenticates. The constructor
 * obtains the keystore, the cipher and the key generator, then picks the fingerprint or the
 * biometric system service by API level. The support and enrolment checks read whichever service
 * was picked. SaveBiometrics generates the key under a fixed alias, and GetKey, GetKeyStore and
 * GetCipher hand that alias and the shared instances to callers. Failures while getting or
 * creating the crypto objects are sent to analytics with the device name and then rethrown.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Hardware.Biometrics;
using Android.Hardware.Fingerprints;
using Android.OS;
using Android.Security.Keystore;
using Java.Lang;
using Java.Security;
using Javax.Crypto;
using Microsoft.AppCenter.Analytics;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;

namespace ZalvaTo.App.Droid.Biometrics
{
    /// <summary>
    /// Picks FingerprintManager below API 29 and BiometricManager from API 29 on, and owns the
    /// keystore, cipher and key generator for the biometric key.
    /// </summary>
    public class MelleRiaDroidBiometricManager {

        /// <summary>
        /// Set only on API 29 and above; it stays null below that.
        /// </summary>
        private readonly BiometricManager _biometricManager;

        /// <summary>
        /// Set only below API 29; it stays null on newer versions.
        /// </summary>
        private readonly FingerprintManager _fingerprintManager;

        private readonly KeyguardManager _keyguardManager;

        private readonly KeyStore _keyStore;

        private readonly Cipher _cipher;

        private readonly KeyGenerator _keyGenerator;

        /// <summary>
        /// Keystore alias for the key. It is static, so every instance generates and looks up the
        /// same entry.
        /// </summary>
        static readonly string _melleRia_Biometrics_Key = "melleRia_bioMetrics_key";

        readonly string TAG = typeof(MelleRiaDroidBiometricManager).Name;

        /// <summary>
        /// Resolved from the container when the object is created. Only the enrolment check uses
        /// it, and the null-conditional call skips tracking when it is null.
        /// </summary>
        readonly IAnalyticsManager AnalyticsManager = DependencyContainer.Get<IAnalyticsManager>();
        public MelleRiaDroidBiometricManager()
        {
            // Read only by HasScreenLockPin.
            _keyguardManager = (KeyguardManager)Application.Context.GetSystemService(Context.KeyguardService);
            // These throw RuntimeException when the provider or algorithm is missing, so
            // construction fails on such devices.
            _keyStore = ProvidesKeystore();
            // Obtained once and shared through GetCipher; nothing here initialises it with the
            // key.
            _cipher = ProvidesCipher();
            _keyGenerator = ProvidesKeyGenerator();
            // Q is Android 10, where BiometricManager became available; below it only the
            // fingerprint service is queried.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                if (_fingerprintManager == null)
                {
                    _fingerprintManager = (FingerprintManager)Application.Context.GetSystemService(Context.FingerprintService);
                }
            }
            else
            {
                _biometricManager = (BiometricManager)Application.Context.GetSystemService(Context.BiometricService);
            }

        }

        /// <summary>
        /// Returns the keyguard's secure flag, which is true when the lock screen is protected, for
        /// example by a PIN, pattern or password.
        /// </summary>
        public bool HasScreenLockPin()
        {
           return _keyguardManager.IsKeyguardSecure;
        }

        public bool BiometricsSupportedOnDevice()
        {
            // Below API 29, support only means the fingerprint service was obtained; enrolment is
            // not checked here.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                if (_fingerprintManager == null)
                {
                    return false;
                }
            }
            else
            {
                // CanAuthenticate reports success, no hardware, unavailable hardware or nothing
                // enrolled. This method rejects only the two hardware codes.
                var result = _biometricManager.CanAuthenticate();
                // Only missing or unavailable hardware counts as unsupported; a device with no
                // enrolment still returns true here.
                if (_biometricManager == null || result == BiometricCode.ErrorHwUnavailable || result == BiometricCode.ErrorNoHardware)
                {
                    Logger.Debug(TAG, "BiometricsSupportedOnDevice - BiometricCode " + result.ToString());
                    return false;
                }
            }
            return true;
        }

        public bool HasBiometricsEnrolledOnDevice()
        {
            try
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
                {
                    // Below API 29, both the service and at least one enrolled fingerprint are
                    // required.
                    return _fingerprintManager != null && _fingerprintManager.HasEnrolledFingerprints;
                }
                var result = _biometricManager.CanAuthenticate();
                // Unlike BiometricsSupportedOnDevice, no enrolment also yields false.
                var hasEnrolledFingerprints = _biometricManager != null && result != BiometricCode.ErrorHwUnavailable && result != BiometricCode.ErrorNoHardware && result != BiometricCode.ErrorNoneEnrolled;
                // The result code is logged whether the answer is true or false.
                Logger.Debug("MelleRiaDroidBiometricManager", "HasBiometricsEnrolledOnDevice - BiometricCode " + result.ToString());
                return hasEnrolledFingerprints;
            }
            catch(Java.Lang.Exception exception)
            {
                var errStringAppLen = $"Biometrics Exception Message: {exception?.Message}".Length;
                // The analytics message is capped at 999 characters when the text is over 1000.
                string exceptionMessage = errStringAppLen <= 1000 ? $"AlertView Exception Message: {exception?.Message}" : $"AlertView Exception Message: {exception?.Message}".Substring(0, 999);
                // The exception's type name is stored in the client error code field.
                var msgType = "Biometrics Exception Type: " + exception.GetType().Name;
                var dictionary = new Dictionary<string, object>() {
                    { AnalyticsConstants.Variables.Common.AppErrorMessage, exceptionMessage },
                    { AnalyticsConstants.Variables.Common.AppClientErrorCode, msgType }
                };
                // Any Java exception from the checks is tracked and reported as "not enrolled"
                // instead of being thrown to the caller.
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ApplicationError, dictionary);
                return false;
            }
        }

        /// <summary>
        /// Saving biometrics only generates a fresh key under the alias; no other data is stored.
        /// </summary>
        public void SaveBiometrics()
        {
            CreateKey();
        }

        /// <summary>
        /// Only KeyStoreException is caught here. It is tracked with the device name and wrapped in
        /// a RuntimeException that keeps the cause.
        /// </summary>
        public KeyStore ProvidesKeystore()
        {
            try
            {
                // The Android keystore provider keeps the key material out of app memory.
                return KeyStore.GetInstance("AndroidKeyStore");
            }
            catch (KeyStoreException exception)
            {
                Analytics.TrackEvent("ProvidesKeystore()", new System.Collections.Generic.Dictionary<string,string> { 
                    {"Device Name", DeviceName()}, 
                    {"KeyStoreException", exception.Message} 
                });
                throw new RuntimeException("Failed to get an instance of KeyStore", exception);
            }
        }

        public KeyGenerator ProvidesKeyGenerator()
        {
            try
            {
                // Using the AndroidKeyStore provider places the generated key in that keystore,
                // where _keyStore can find it under the alias.
                return KeyGenerator.GetInstance("AES", "AndroidKeyStore");
                
            }
            catch (NoSuchAlgorithmException exception)
            {
                // Each failure kind is tracked under its own event name, then rethrown as a
                // RuntimeException with the same text for both kinds.
                Analytics.TrackEvent("ProvidesKeyGenerator() - NoSuchAlgorithmException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"NoSuchAlgorithmException", exception.Message} 
                });
                throw new RuntimeException("Failed to get an instance of KeyGenerator", exception);
            }
            catch (NoSuchProviderException exception)
            {
                Analytics.TrackEvent("ProvidesKeyGenerator() - NoSuchProviderException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"NoSuchProviderException", exception.Message} 
                });
                throw new RuntimeException("Failed to get an instance of KeyGenerator", exception);
            }
        }

        public Cipher ProvidesCipher() {
            try
            {
                // Must match the CBC block mode and PKCS7 padding the key is created with in
                // CreateKey, or initialising the cipher with the key fails.
                return Cipher.GetInstance("AES/CBC/PKCS7Padding");
            }
            catch (NoSuchAlgorithmException exception)
            {
                // Tracked under the algorithm-specific event name before being wrapped.
                Analytics.TrackEvent("ProvidesCipher() - NoSuchAlgorithmException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"NoSuchAlgorithmException", exception.Message} 
                });
                throw new RuntimeException("Failed to get an instance of Cipher", exception);
            }
            catch (NoSuchPaddingException exception)
            {
                // A missing padding scheme is tracked separately but ends in the same
                // RuntimeException as a missing algorithm.
                Analytics.TrackEvent("ProvidesCipher() - NoSuchPaddingException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"NoSuchPaddingException", exception.Message} 
                });
                throw new RuntimeException("Failed to get an instance of Cipher", exception);
            }
        }

        /// <summary>
        /// Creates an encrypt and decrypt key that the platform lets a cipher use only after user
        /// authentication. The block mode and padding set here must match ProvidesCipher.
        /// </summary>
        public void CreateKey()
        {
            try
            {
                // The Android keystore must be loaded, with null parameters, before use.
                _keyStore.Load(null);
                // Generating under the same alias replaces any earlier key, so data encrypted with
                // the old key can no longer be decrypted.
                _keyGenerator.Init(new KeyGenParameterSpec.Builder(_melleRia_Biometrics_Key,
                                                                KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                        .SetBlockModes(KeyProperties.BlockModeCbc)
                        .SetUserAuthenticationRequired(true)
                        .SetEncryptionPaddings(KeyProperties.EncryptionPaddingPkcs7)
                        .Build());
                // Generates the key straight into the keystore; nothing is returned, and callers
                // reach it through the alias.
                _keyGenerator.GenerateKey();
            }
            catch (NoSuchAlgorithmException exception)
            {
                Analytics.TrackEvent("CreateKey() - NoSuchAlgorithmException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"NoSuchAlgorithmException", exception.Message} 
                });
                // The RuntimeException wraps the original exception and adds no message of its
                // own.
                throw new RuntimeException(exception);
            }
            catch (Java.Security.InvalidAlgorithmParameterException exception)
            {
                Analytics.TrackEvent("CreateKey() - InvalidAlgorithmParameterException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"InvalidAlgorithmParameterException", exception.Message} 
                });
                // Invalid parameters, for instance no secure lock screen, become a domain
                // exception callers can handle; other failures stay runtime errors.
                throw new LocalException(LocalExceptionType.BiometricsNoFingerprintsEnrolled);
            }
            catch (Java.Security.Cert.CertificateException exception)
            {
                // Certificate and I/O failures can come from loading the keystore; both are
                // tracked and wrapped in a RuntimeException.
                Analytics.TrackEvent("CreateKey() - CertificateException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"CertificateException", exception.Message} 
                });
                throw new RuntimeException(exception);
            }
            catch (Java.IO.IOException exception)
            {
                Analytics.TrackEvent("CreateKey() - IOException", new System.Collections.Generic.Dictionary<string, string> { 
                    {"Device Name", DeviceName()}, 
                    {"IOException", exception.Message} 
                });
                throw new RuntimeException(exception);
            }
        }

        /// <summary>
        /// Returns the alias only, not key material; the key itself is read from the keystore under
        /// this name.
        /// </summary>
        public string GetKey()
        {
            return _melleRia_Biometrics_Key;
        }

        /// <summary>
        /// Each call returns the same instance, so initialising it again resets its state for every
        /// holder.
        /// </summary>
        public Cipher GetCipher() {
            return _cipher;
        }

        /// <summary>
        /// The keystore is loaded in CreateKey; a caller reading entries before then may need to
        /// load it first.
        /// </summary>
        public KeyStore GetKeyStore() {
            return _keyStore;
        }

        public string DeviceName()
        {
            // Manufacturer and model joined by one space, so manufacturer "M" and model "N1" give
            // "M N1". Every analytics event in this class uses this value.
            return string.Format("{0} {1}", Build.Manufacturer, Build.Model);
        }
    }
}
