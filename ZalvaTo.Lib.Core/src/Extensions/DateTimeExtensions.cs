using ZalvaTo.Lib.Core.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZalvaTo.Lib.Core.Extensions
{
    /// <summary>
    /// DateTime extensions.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// An IANA zone id. FindSystemTimeZoneById resolves it only where the runtime reads IANA
        /// zone data, and elsewhere throws TimeZoneNotFoundException.
        /// </summary>
        private const string EasternTimeZoneKey = "America/New_York";

        /// <summary>
        /// Converts the DateTime toby the full date string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToFullDateString(this DateTime dateTime)
        {
            // Invariant culture keeps English month names and fixed separators whatever the device
            // language. The day is zero-padded, so the 5th prints as "05".
            return dateTime.ToString("MMMM dd, yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime to the short month and day string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToShortMonthAndDayString(this DateTime dateTime)
        {
            return dateTime.ToString("MMM dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime toby the short month and day numeric string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToShortMonthAndDayNumericString(this DateTime dateTime)
        {
            return dateTime.ToString("MM/dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime to the short month and year numeric string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToShortMonthAndYearNumericString(this DateTime dateTime)
        {
            // A two-digit year, as on card expiry dates.
            return dateTime.ToString("MM/yy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime toby the full month and day string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToFullMonthAndDayString(this DateTime dateTime)
        {
            return dateTime.ToString("MMMM dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime to the short month day year string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToShortMonthDayYearString(this DateTime dateTime)
        {
            return dateTime.ToString("MM/dd/yy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime toby the full month day year string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToFullMonthDayYearString(this DateTime dateTime)
        {
            return dateTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime to the hyphenated year month day string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToHyphenatedYearMonthDayString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime to the time of day format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToTimeOfDay(this DateTime dateTime)
        {
            // A 12-hour clock with no leading zero and AM/PM from invariant culture, e.g. "9:05
            // PM".
            return dateTime.ToString("h:mm tt", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime toby the short month and short day full date string format.
        /// </summary>
        /// <param name="dateTime"></param>
        public static string ToShortMonthAndShortDayFullDateString(this DateTime dateTime)
        {
            return dateTime.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DateTime toby the full month range string format.
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="futureDateTime"></param>
        /// <param name="forAccessibility"></param>
        public static string ToFullMonthRange(this DateTime startDateTime, DateTime futureDateTime, bool forAccessibility = false)
        {
            // The start shows its year only when the years differ. The end always shows its year.
            // Within one year the output reads "month day - month day, year".
            string startDateString = startDateTime.Year != futureDateTime.Year ? startDateTime.ToFullDateString() : startDateTime.ToFullMonthAndDayString();

            // For accessibility, the localized word replaces the hyphen so the range is read out
            // as words.
            var throughString = forAccessibility ? LocalizedStrings.Through : "-";

            return $"{startDateString} {throughString} {futureDateTime.ToFullDateString()}";
        }

        /// <summary>
        /// Converts the DateTime toby the short month range string format.
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="futureDateTime"></param>
        /// <param name="forAccessibility"></param>
        public static string ToShortMonthRange(this DateTime startDateTime, DateTime futureDateTime, bool forAccessibility = false)
        {
            // Same year rule as ToFullMonthRange, using abbreviated month names.
            string startDateString = startDateTime.Year != futureDateTime.Year ? startDateTime.ToShortMonthAndShortDayFullDateString() : startDateTime.ToShortMonthAndDayString();

            var throughString = forAccessibility ? LocalizedStrings.Through : "-";

            return $"{startDateString} {throughString} {futureDateTime.ToShortMonthAndShortDayFullDateString()}";
        }

        /// <summary>
        /// Gets the epoch time.
        /// </summary>
        /// <param name="dateTime">The time to convert to epoch.</param>
        /// <returns>the epoch time</returns>
        public static long ToEpoch(this DateTime dateTime)
        {
            // Utc values get a zero offset. Local and Unspecified values get the device's local
            // offset, so both give seconds since the Unix epoch.
            return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Gets the time difference in milliseconds.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <returns>DateTime between start and end</returns>
        public static int GetTimeDifferenceInMs(DateTime start, DateTime end)
        {
            // Fractions of a millisecond are truncated toward zero. The result is negative when
            // end precedes start. Only spans within int range, about 24.8 days (2,147,483,647 ms),
            // fit.
            return (int)((end - start).TotalMilliseconds);
        }

        /// <summary>
        /// Gets the provided dates that are with in the specified time range.
        /// </summary>
        /// <param name="dateTimes"></param>
        /// <param name="startDateTime"></param>
        /// <param name="endDateTime"></param>
        public static List<DateTime> GetDatesWithinTimeRange(this List<DateTime> dateTimes, DateTime startDateTime, DateTime endDateTime)
        {
            // Both bounds are inclusive. Order and duplicates are kept, and a new list is
            // returned.
            return dateTimes
                .Where(date => date >= startDateTime && date <= endDateTime)
                .ToList();
        }

        /// <summary>
        /// Gets the provided dates that are between one year before now and now.
        /// </summary>
        /// <param name="dateTimes"></param>
        public static List<DateTime> GetDatesWithinLastYear(this List<DateTime> dateTimes)
        {
            // DateTime comparison ignores Kind, so UTC values in the list are compared as if they
            // were local time.
            return dateTimes.GetDatesWithinTimeRange(DateTime.Now.AddYears(-1), DateTime.Now);
        }

        /// <summary>
        /// Converts the specified date time into a Eastern Time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns></returns>
        public static DateTime ToEasternDateTime(this DateTime dateTime)
        {
            TimeZoneInfo easternZone = TimeZoneInfo.FindSystemTimeZoneById(EasternTimeZoneKey);

            // An input with Unspecified Kind is treated as local time. The result has Unspecified
            // Kind.
            return TimeZoneInfo.ConvertTime(dateTime, easternZone);
        }

        /// <summary>
        /// Gets the date time as an epoch time stamp.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>Time Stamp in Epoch</returns>
        public static long GetUnixTimeStamp(this DateTime dateTime)
        {
            // ToUniversalTime also treats Unspecified as local, so this matches ToEpoch.
            return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }
    }
}
