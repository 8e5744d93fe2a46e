/*
 * Alert kinds numbered by declaration order; Generic is the zero value, so an unset field reads as
 * Generic.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum AlertType
    {
        Generic,
        Biometric,
        Redirect,
        Action,
        Blank,
        Native,
        NoImage,
        ConnectionManger,
        Error,
        ContactInfoVerification,
        ConnectionProblem,
        FullScreenAlert,
        InLineInfo,
        Autopay
    }
}
