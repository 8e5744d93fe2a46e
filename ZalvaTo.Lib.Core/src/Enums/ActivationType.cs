/*
 * Activation kinds, each mapped to an uppercase wire string through EnumMember.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum ActivationType
    {
        [EnumMember(Value = "PORT_NUMBER")]
        PortNumber,
        [EnumMember(Value = "NEW_NUMBER")]
        NewNumber,
        [EnumMember(Value = "TRANSFER")]
        Transfer
    }
}
