/*
 * Adapts the platform BiometricPrompt callback to four assignable delegates, so a caller can
 * handle success, error, a non-matching attempt and help messages with lambdas instead of a
 * subclass. Each override runs the base method first and then invokes the matching delegate with
 * the same arguments. All four delegates must be assigned before authentication starts, because
 * they are invoked without a null check.
 */
using System;
using Android.Hardware.Biometrics;
using Java.Lang;

namespace ZalvaTo.App.Droid.Biometrics
{
    public class BiometricAuthenticationCallback : BiometricPrompt.AuthenticationCallback {

        public Action<BiometricErrorCode, ICharSequence> Error;

        public Action<BiometricPrompt.AuthenticationResult> Success;

        public Action Failed;

        public Action<BiometricAcquiredStatus, ICharSequence> Help;

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);
            this.Success.Invoke(result);
        }

        public override void OnAuthenticationError(BiometricErrorCode errorCode, ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            this.Error.Invoke(errorCode, errString);
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            this.Failed.Invoke();
        }

        public override void OnAuthenticationHelp(BiometricAcquiredStatus helpCode, ICharSequence helpString)
        {
            base.OnAuthenticationHelp(helpCode, helpString);
            this.Help.Invoke(helpCode, helpString);
        }
    }
}
