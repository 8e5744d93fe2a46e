/*
 * Activity kinds in a summary. Unlike RecordLogActivityType, here Text serializes as TEXT.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum SummaryActivityType
    {
        [EnumMember(Value = "VOICE")]
        Voice,
        [EnumMember(Value = "TEXT")]
        Text,
        [EnumMember(Value = "DATA")]
        Data
    }
}
