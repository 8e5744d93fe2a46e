/*
 * Activity kinds in record logs. Text is serialized as SMS_MMS, not TEXT.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum RecordLogActivityType
    {
        [EnumMember(Value = "VOICE")]
        Voice,
        [EnumMember(Value = "SMS_MMS")]
        Text,
        [EnumMember(Value = "DATA")]
        Data
    }
}
