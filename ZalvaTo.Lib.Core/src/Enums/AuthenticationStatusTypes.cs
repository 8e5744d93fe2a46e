/*
 * Authentication outcomes mapped to uppercase wire strings through EnumMember; member names do not
 * always match those strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum AuthenticationStatusTypes
    {
        [EnumMember(Value = "UNIQUE_AUTH")]
        UniqueAuth,
        [EnumMember(Value = "ALL_LOCKED")]
        AllLocked,
        [EnumMember(Value = "IP_LOCKED")]
        IpLocked,
        [EnumMember(Value = "INVALID_CREDS")]
        InvalidCredentials,
        [EnumMember(Value = "BLACKLISTED_CREDS")]
        BlacklistedCreds,
        /// <summary>
        /// The wire string COMPLIANCE maps to NotCompliant, so search by the EnumMember value
        /// rather than the member name.
        /// </summary>
        [EnumMember(Value = "COMPLIANCE")]
        NotCompliant,
        /// <summary>
        /// IMEI_INVALID maps to the member spelled InvalidIMIE.
        /// </summary>
        [EnumMember(Value = "IMEI_INVALID")]
        InvalidIMIE,
        [EnumMember(Value = "ERROR")]
        Error,
        [EnumMember(Value = "CAPTCHA_REQUIRED")]
        CaptchaRequired,
        [EnumMember(Value = "NO_MOBILE_SERVICE")]
        NoMobileService,
        [EnumMember(Value = "MOBILE_UNAUTHORIZED")]
        MobileUnAuthorized,
        [EnumMember(Value = "REQUEST_BIOMETRIC_AUTHENTICATION_ENROLLMENT")]
        RequestBiometricAuthenticationEnrollment,
        [EnumMember(Value = "MOBILE_INVALID_ACCOUNT_STATUS")]
        MobileInvalidAccountStatus,
        [EnumMember(Value = "MOBILE_SYSTEM_ERROR")]
        MobileSystemError
    }
}
