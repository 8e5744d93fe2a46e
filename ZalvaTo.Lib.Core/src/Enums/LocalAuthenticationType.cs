/*
 * Local sign-in method, from None through PIN and biometrics to LockedOut.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum LocalAuthenticationType
    {
        None,
        Pin,
        AndroidBiometrics,
        TouchID,
        Face,
        LockedOut
    }
}
