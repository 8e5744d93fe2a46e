/*
 * Covers device authentication and biometrics: policy checks, biometric state and image name, and
 * enrollment and auto-prompt flags. It also holds a stored username and password and a counter of
 * cancelled auto prompts, and sets up a biometric prompt with a callback.
 */
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface ILocalAuthenticationManager
    {
        bool HasDeviceOwnerAuthenticationPolicyEnabled();

        bool HasBiometricAuthenticationPolicyEnabled(bool disregardLockout = false);

        BiometricStateType GetBiometricStateType();

        bool ShouldPromptToEnrollInBiometrics { get; set; }

        bool EnrolledInBiometricsInApp { get; set; }

        bool ShouldAutoPromptBiometricsLogin { get; set; }

        bool BiometricsChangedInDevice { get; set; }

        string Username { get; set; }

        string Password { get; set; }

        bool DontAskAgain { get; set; }

        /// <summary>
        /// Settable counter, so callers can both increment it and reset it.
        /// </summary>
        int AutoPromptBiometricCancelledCount { get; set; }

        string GetBiometricImageName();

        string GetLocalAuthenticationTypeForOS();

        /// <summary>
        /// The disregardLockout defaults differ: false on HasBiometricAuthenticationPolicyEnabled
        /// but true here. Omitting the argument therefore passes opposite values to the two calls.
        /// </summary>
        LocalAuthenticationType GetLocalAuthenticationType(bool disregardLockout = true);

        void ClearOldBiometricsState();

        void SetupBiometricPrompt(IBiometricPromptCallBack biometricPromptCallBack);
    }
}
