/*
 * Callbacks for the outcome of a device-owner biometric prompt: success, lockout, and two error
 * paths carrying a message.
 */
namespace ZalvaTo.Lib.Core.Converters
{
    public interface IBiometricPromptCallBack
    {
        void DeviceOwnerAuthenticationSuccess();

        void DeviceOwnerAuthenticationError(string error);

        void DeviceOwnerLockOut();

        void DeviceOwnerAuthenticationUnknownError(string error);
    }
}
