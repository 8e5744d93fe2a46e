/*
 * Client platform, serialized as one MYALBETO-MOBILE- string per OS.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum ClientType
    {
        [EnumMember(Value = "MYALBETO-MOBILE-IOS")]
        IOS,
        [EnumMember(Value = "MYALBETO-MOBILE-ANDROID")]
        Android
    }
}
