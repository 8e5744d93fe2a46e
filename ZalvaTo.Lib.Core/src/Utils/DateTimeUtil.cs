/*
 * Sorts a time of day into Morning from 05:00 to before 12:00, Afternoon from 12:00 to before
 * 17:00, and Evening otherwise.
 */
using System;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class DateTimeUtil
    {
        private static readonly TimeSpan five_am = new TimeSpan(5, 0, 0);
        private static readonly TimeSpan noon = new TimeSpan(12, 0, 0);
        private static readonly TimeSpan five_pm = new TimeSpan(17, 0, 0);

        public static TimeOfDayType DetermineTimeOfDay(TimeSpan currentTime)
        {
            if (five_am <= currentTime && currentTime < noon)
            {
                return TimeOfDayType.Morning;
            }

            if (noon <= currentTime && currentTime < five_pm)
            {
                return TimeOfDayType.Afternoon;
            }

            // OR makes this range wrap past midnight, so 03:00 and 18:30 both return Evening. A
            // negative span or one past 24 hours lands here too.
            if (five_pm <= currentTime || currentTime < five_am)
            {
                return TimeOfDayType.Evening;
            }

            return TimeOfDayType.Generic;
        }
    }
}
