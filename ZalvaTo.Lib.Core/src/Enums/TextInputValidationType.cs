/*
 * Validation rule for a text input. None is value 0, so an unset field selects no validation.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum TextInputValidationType
    {
        None,
        Default,
        ZipCode,
        State,
        PhoneNumber,
        CCExpDate, // Credit Card expiration date
        CCSecurityCode,
        CCNumber,
        ContactInfoVerificationCode,
        SSN,
        TINorEIN,
        ExternalComponent
    }
}
