/*
 * Identifies charge line items by code. The enum-level attribute makes Newtonsoft.Json use
 * StringToEnumWithNullCheckConverter for every ChargeId property, and each member's EnumMember
 * value gives its string code.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
    public enum ChargeId
    {
        /// <summary>
        /// UNKNOWN is member 0, so it is also default(ChargeId) for any field never assigned.
        /// </summary>
        [EnumMember(Value = "UNKNOWN")]
        UNKNOWN,
        [EnumMember(Value = "UNLSP001")]
        UNLSP001,
        [EnumMember(Value = "P4GSP001")]
        P4GSP001,
        [EnumMember(Value = "BTGSP002")]
        BTGSP002,
        [EnumMember(Value = "BTGTB001")]
        BTGTB001,
        [EnumMember(Value = "UNLTB001")]
        UNLTB001,
        [EnumMember(Value = "XFINITYDISC")]
        XFINITYDISC,
        [EnumMember(Value = "DEVFIN")]
        DEVFIN,
        [EnumMember(Value = "SMPP12")]
        SMPP12,
        [EnumMember(Value = "VZDATAOVG")]
        VZDATAOVG,
        [EnumMember(Value = "ILDOVG")]
        ILDOVG,
        [EnumMember(Value = "IROAMDATAOVG")]
        IROAMDATAOVG,
        [EnumMember(Value = "IROAMVOICEOVG")]
        IROAMVOICEOVG,
        [EnumMember(Value = "IROAMSMSOVG")]
        IROAMSMSOVG,
        [EnumMember(Value = "DEVFINDISC")]
        DEVFINDISC,
        /// <summary>
        /// Here, and for TABFINSERVDISC and DEVTRDINCRD, the wire string differs from the member
        /// name: code uses DEVFINSERVDISC while the EnumMember value is MRCCRPHN. Changing either
        /// side alone breaks the mapping.
        /// </summary>
        [EnumMember(Value = "MRCCRPHN")]
        DEVFINSERVDISC,
        [EnumMember(Value = "MRCCRTBL")]
        TABFINSERVDISC,
        [EnumMember(Value = "TRADEINPROMODISC")]
        TRADEINPROMODISC,
        [EnumMember(Value = "TRADEINDISC")]
        DEVTRDINCRD,
        [EnumMember(Value = "UNLSP5G1")]
        UNLSP5G1,
        [EnumMember(Value = "UNLSP004")]
        UNLSP004,
        [EnumMember(Value = "UNLTB002")]
        UNLTB002,
        [EnumMember(Value = "SMPPW1")] 
        SMPPW1,
        [EnumMember(Value = "SMPPW2")] 
        SMPPW2,
        [EnumMember(Value = "SMPPW3")] 
        SMPPW3,
        [EnumMember(Value = "SMPPW4")] 
        SMPPW4,
        [EnumMember(Value = "SWAP001")]
        SWAP001,
        /// <summary>
        /// Members have implicit values in declaration order, so inserting a member above the end
        /// shifts the integer value of every member after it.
        /// </summary>
        [EnumMember(Value = "MRCCRSW")]
       MRCCRSW,
       [EnumMember(Value = "CALLAVIODISC")]
       CALLAVIODISC
    }
}
