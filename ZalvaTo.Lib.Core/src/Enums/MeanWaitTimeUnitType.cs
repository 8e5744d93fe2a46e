/*
 * Unit for a mean wait time (minutes, hours or days), serialized under the same names.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum MeanWaitTimeUnitType
    {
        [EnumMember(Value = "MINUTES")]
        MINUTES,
        [EnumMember(Value = "HOURS")]
        HOURS,
        [EnumMember(Value = "DAYS")]
        DAYS
    }
}
