/*
 * Order kinds keyed by short upper-case codes. Each member is the same code in title case, such as
 * Ndel for NDEL.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum OrderType
    {
        [EnumMember(Value = "NEW")]
        New,
        [EnumMember(Value = "ADD")]
        Add,
        [EnumMember(Value = "ACC")]
        Acc,
        [EnumMember(Value = "NDEL")]
        Ndel,
        [EnumMember(Value = "RMAWE")]
        Rmawe,
        [EnumMember(Value = "RMAUP")]
        Rmaup,
        [EnumMember(Value = "RMADN")]
        Rmadn,
        [EnumMember(Value = "RMALL")]
        Rmall
    }
}
