/*
 * Channel used to verify contact info (text, email or phone), serialized under the same names.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum ContactInfoVerificationMethod
    {
        [EnumMember(Value = "TEXT")]
        TEXT,
        [EnumMember(Value = "EMAIL")]
        EMAIL,
        [EnumMember(Value = "PHONE")]
        PHONE
    }
}
