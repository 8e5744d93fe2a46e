using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum CallDirection
    {
        [EnumMember(Value = "I")]
        Incoming,
        [EnumMember(Value = "O")]
        Outgoing
    }
}
