using System;
using ZalvaTo.Lib.Core.Extensions;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class DateUtil
    {
        /// <summary>
        /// Returns the fraction of the cycle reached, counting both the start and end days. With
        /// end 29 days after start, billCycle is 30. The start day gives 1/30, and the end day
        /// gives 30/30.
        /// </summary>
        public static float CalculateBillCycleProgress(DateTime start, DateTime end, DateTime date)
        {
            // if date is before start or end is before start, then we are not in range
            if (date.ToEasternDateTime() < start.ToEasternDateTime() || end.ToEasternDateTime() < start.ToEasternDateTime())
            {
                return 0;
            }

            // if date is after end, then current date is over the bill period
            if (date.ToEasternDateTime() > end.ToEasternDateTime())
            {
                return 1;
            }

            // TimeSpan.Days truncates partial days, so times of day within the same Eastern day do
            // not change the count.
            var billCycle = 1f + (end.ToEasternDateTime() - start.ToEasternDateTime()).Days * 1f;
            var leadingEdge = 1f + CalculateElapsedDays(start, date) * 1f;
            // Because the earlier check ensures end is not before start, billCycle is at least 1
            // here.
            if (Math.Abs(billCycle) > Single.Epsilon)
            {
                return leadingEdge / billCycle * 1f;
            }
            else
            {
                return 0;
            }
        }

        public static int CalculateElapsedDays(DateTime start, DateTime today)
        {
            // Whole days only, measured between the two Eastern-time conversions, and negative
            // when today is before start.
            return (today.ToEasternDateTime() - start.ToEasternDateTime()).Days;
        }

        public static bool IsCompletedBillCycle(DateTime end, DateTime today)
        {
            return today.ToEasternDateTime() > end.ToEasternDateTime();
        }
    }
}
