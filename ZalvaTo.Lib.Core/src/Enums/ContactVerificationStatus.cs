/*
 * Contact states: verified, not verified or invalid.
 */
namespace ZalvaTo.Lib.Core.Enums
{ 
    public enum ContactVerificationStatus
    {
        VERIFIED,
        NOT_VERIFIED,
        INVALID
    }
}
