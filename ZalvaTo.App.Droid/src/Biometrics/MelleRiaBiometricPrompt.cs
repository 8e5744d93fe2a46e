/*
 * Wraps the system BiometricPrompt for sign-in. The constructor builds a prompt with a localized
 * title, description and cancel button and prepares a callback; AuthenticateViaBiometrics then
 * shows the prompt bound to the given cipher. Results flow from BiometricAuthenticationCallback to
 * an IBiometricPromptCallBack: success is passed straight on. Each error is first logged to
 * analytics with the device name and then sorted into lockout, known error or unknown error. This
 * object also serves as the click listener for the negative button.
 */
using System;
using Android.App;
using Android.Content;
using Android.Hardware.Biometrics;
using Android.OS;
using Java.Lang;
using Javax.Crypto;
using Microsoft.AppCenter.Analytics;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.App.Droid.Biometrics
{
    public class MelleRiaBiometricPrompt : Java.Lang.Object, IDialogInterfaceOnClickListener {
        
        private readonly BiometricPrompt _biometricPrompt;

        private readonly CancellationSignal _cancellationSignal;

        private readonly BiometricPrompt.AuthenticationCallback _authenticationCallback;

        private readonly IBiometricPromptCallBack _biometricPromptCallBack;

        private readonly IDeviceManager _deviceManager;

        public MelleRiaBiometricPrompt(IBiometricPromptCallBack biometricPromptCallBack, IDeviceManager deviceManager)
        {
            _biometricPromptCallBack = biometricPromptCallBack;
            // The builder's negative button takes an ICharSequence, so the localized string is
            // wrapped in a Java string.
            var cancelTextAsChar = new Java.Lang.String(LocalizedStrings.SignIn_BiometricCancel);
            _biometricPrompt = new BiometricPrompt.Builder(Application.Context)
                   .SetTitle(LocalizedStrings.Biometrics_Android_Biometrics_SignIn_Title)
                   .SetDescription(LocalizedStrings.Biometrics_Android_Biometrics_SignIn_Description)
                   .SetNegativeButton(cancelTextAsChar, Application.Context.MainExecutor, this)
                   .SetConfirmationRequired(false)
                   .Build();
            // Created once and passed to every Authenticate call made through this instance.
            _cancellationSignal = new CancellationSignal();
            _authenticationCallback = GetBiometricAuthenticationCallback();
            _deviceManager = deviceManager;
        }

        public void AuthenticateViaBiometrics(Cipher cipher)
        {
            // The cipher is wrapped in a CryptoObject, so a successful result is bound to that
            // cipher.
            _biometricPrompt.Authenticate(new BiometricPrompt.CryptoObject(cipher), _cancellationSignal, Application.Context.MainExecutor, _authenticationCallback);
        }

        private BiometricPrompt.AuthenticationCallback GetBiometricAuthenticationCallback()
        {
            return new BiometricAuthenticationCallback() {
                Success = result => {
                    _biometricPromptCallBack?.DeviceOwnerAuthenticationSuccess();
                },

                Error = (errorCode, errorString) => {
                    // The error code and the device name are joined into a single value under one
                    // key before the error is dispatched below.
                    Analytics.TrackEvent("GetBiometricAuthenticationCallback() - Error", new System.Collections.Generic.Dictionary<string, string> {{ "BiometricErrorCode, Device Name =", errorCode.ToString() + " ," + _deviceManager.DeviceName}});
                    switch (errorCode)
                    {
                        // Temporary and permanent lockout share one callback. Any code not listed
                        // in this switch goes to the unknown-error callback as its enum name.
                        case BiometricErrorCode.Lockout:
                        case BiometricErrorCode.LockoutPermanent:
                            _biometricPromptCallBack.DeviceOwnerLockOut();
                            break;
                        case BiometricErrorCode.HwUnavailable:
                        case BiometricErrorCode.UnableToProcess:
                        case BiometricErrorCode.Timeout:
                        case BiometricErrorCode.NoSpace:
                        case BiometricErrorCode.Canceled:
                        case BiometricErrorCode.Vendor:
                        case BiometricErrorCode.UserCanceled:
                        case BiometricErrorCode.NoBiometrics:
                        case BiometricErrorCode.HwNotPresent:
                                // The callback receives the enum name, for example "Timeout", not
                                // the platform's message string.
                                _biometricPromptCallBack?.DeviceOwnerAuthenticationError(errorCode.ToString());
                            break;
                        default:
                            _biometricPromptCallBack?.DeviceOwnerAuthenticationUnknownError(errorCode.ToString());
                            break;
                    }
                },
                Failed = () => { 
                    
                },
                Help = (helpCode, helpString) => {
                }
            };
           
        }

        public void OnClick(IDialogInterface dialog, int which)
        {
            //nothing to do for now
        }
    }
}
