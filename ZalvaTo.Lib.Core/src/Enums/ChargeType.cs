/*
 * Defines the charge categories and their wire strings. The type carries no JSON converter
 * attribute, so the EnumMember values take effect only where the serializer in use honors them.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    /// <summary>
    /// Charge categories. UNKNOWN is first, so it is the default value zero.
    /// </summary>
    public enum ChargeType
    {
        [EnumMember(Value = "UNKNOWN")]
        UNKNOWN,
        [EnumMember(Value = "DEVICE")]
        DEVICE,
        [EnumMember(Value = "INSURANCE")]
        INSURANCE,
        [EnumMember(Value = "ILD")]
        ILD,
        [EnumMember(Value = "ROAMING")]
        ROAMING,
        [EnumMember(Value = "BTG")]
        BTG,
        [EnumMember(Value = "UTD")]
        UTD,
        [EnumMember(Value = "STANDALONE")]
        STANDALONE,
        [EnumMember(Value = "UTD_PLUS")]
        UTD_PLUS,
        [EnumMember(Value = "SWAP")]
        SWAP,
        /// <summary>
        /// The wire value is INVALID, but the member name is Invalid, so match on the wire string
        /// rather than the name.
        /// </summary>
        [EnumMember(Value = "INVALID")]
        Invalid
    }
}
