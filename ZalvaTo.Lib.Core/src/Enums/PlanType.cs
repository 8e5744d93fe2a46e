/*
 * Plan codes, each member named after its EnumMember wire string. Several codes also appear in
 * ChargeId, but the two enums are separate types. Their integer values differ: for example,
 * BTGSP003 is 0 here, while 0 in ChargeId is UNKNOWN.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum PlanType
    {
        [EnumMember(Value = "BTGSP003")]
        BTGSP003,
        [EnumMember(Value = "UNLSP002")]
        UNLSP002,
        [EnumMember(Value = "UNLSP5G1")]
        UNLSP5G1,
        [EnumMember(Value = "P4GSP001")]
        P4GSP001,
        [EnumMember(Value = "BTGSP002")]
        BTGSP002,
        [EnumMember(Value = "BTGTB001")]
        BTGTB001,
        [EnumMember(Value = "UNLSP001")]
        UNLSP001,
        [EnumMember(Value = "UNLTB001")]
        UNLTB001,
        [EnumMember(Value = "UNLSP004")]
        UNLSP004,
        [EnumMember(Value = "UNLTB002")]
        UNLTB002 ,
        [EnumMember(Value = "SWAP001")]
        SWAP001,
    }
}
