/*
 * Biometric availability states; BIOMETRICS_NOT_SETUP_IN_SYSTEM is the zero value, so an unset
 * field reads as that state.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum BiometricStateType
    {
        BIOMETRICS_NOT_SETUP_IN_SYSTEM,
        BIOMETRICS_NOT_ENROLLED_IN_APP,
        BIOMETRICS_DISABLED_IN_SYSTEM,
        BIOMETRICS_ALTERED_IN_SYSTEM,
        BIOMETRICS_TEMPORARY_LOCKOUT_IN_SYSTEM,
        BIOMETRICS_VALID_IN_SYSTEM,
        BIOMETRICS_NOT_ENROLLED_BY_USER
    }
}
