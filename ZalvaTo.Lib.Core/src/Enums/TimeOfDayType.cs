/*
 * Time-of-day bucket, with Generic as the zero default.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum TimeOfDayType
    {
        Generic,
        Morning,
        Afternoon,
        Evening
    }
}
