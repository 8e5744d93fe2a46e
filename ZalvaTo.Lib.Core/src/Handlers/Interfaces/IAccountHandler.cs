/*
 * Account prompt callbacks: terms accepted, biometric enrollment decided, permission request or
 * CSAT dismissed.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IAccountHandler
    {
        void OnAcceptedTermsAndConditions();
        void OnBiometricAuthenticationEnrollmentDecision();
        void OnPermissionRequestDismiss();
        void OnCsatDismissed();
    }
}
