/*
 * Kinds of content component, read through StringToEnumWithNullCheckConverter. Each member except
 * DEFAULT maps to an upper-case wire string.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Enums
{
    [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
    public enum ComponentType
    {
        /// <summary>
        /// DEFAULT is value 0 and has no EnumMember, so it is also the value of an unset field.
        /// Link and CARDBREAK differ in spelling from their wire strings.
        /// </summary>
        DEFAULT,
        [EnumMember(Value = "TITLE")]
        TITLE,
        [EnumMember(Value = "TITLE_MINOR")]
        TITLE_MINOR,
        [EnumMember(Value = "SUBTITLE")]
        SUBTITLE,
        [EnumMember(Value = "DESCRIPTION")]
        DESCRIPTION,
        [EnumMember(Value = "FINECONTENT")]
        FINECONTENT,
        [EnumMember(Value = "LINK")]
        Link,
        [EnumMember(Value = "BULLET")]
        BULLET,
        [EnumMember(Value = "CARD_BREAK")]
        CARDBREAK
    }
}
