/*
 * Turns one UsageDetailRecord into the display strings and image names for a usage row: a
 * time-and-place line, a quantity text, a direction arrow, and a formatted number or country. Most
 * of these choices depend on three record fields: PlanType (Domestic versus anything else),
 * ActivityType, and CallDirection. For CallDirection, Outgoing selects the To fields and every
 * other direction selects the From fields. Phone formatting is handed to the
 * IPhoneNumberFormatProvider that the caller passes in.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Linq;

namespace ZalvaTo.Lib.Core.Utils
{
    public class UsageDetailRecordUtil
    {
        private const string TimeAndPlaceDelimiter = ", ";
        private const string EasternTimeString = " ET";

        /// <summary>
        /// Any plan type other than Domestic takes the international path, and the ET suffix is
        /// appended in both cases, giving for a domestic call "&lt;city&gt;, &lt;state&gt;,
        /// &lt;time&gt; ET".
        /// </summary>
        public static string DetermineTimeAndPlaceText(UsageDetailRecord record)
        {
            var timeAndPlaceString = record.PlanType == UsagePlanType.Domestic ? DetermineDomesticTimeAndPlaceText(record) : DetermineInternationalTimeAndPlaceText(record);
            return timeAndPlaceString + EasternTimeString;
        }

        public static string DetermineAccessoryText(UsageDetailRecord record)
        {
            if (record.ActivityType == UsageActivityType.Data)
            {
                // The data length is converted to decimal and passed through
                // ToDecimalPointsWithoutRounding(2) before it is placed in the data format string.
                return string.Format(LocalizedStrings.RecordLog_DataFormat, Convert.ToDecimal(record.ActivityLength).ToDecimalPointsWithoutRounding(2));
            }

            if (record.ActivityType == UsageActivityType.Voice)
            {
                // Only a length of exactly 1.0 uses the singular minute text; lengths such as 0 or
                // 1.5 use the plural text.
                return string.Format(record.ActivityLength.Equals(1d) ? LocalizedStrings.RecordLog_Minute : LocalizedStrings.RecordLog_Minutes, record.ActivityLength);
            }

            if (record.ActivityType == UsageActivityType.MMS)
            {
                return LocalizedStrings.RecordLog_Multimedia;
            }

            // Any activity type not matched above falls back to the text label.
            return LocalizedStrings.RecordLog_Text;
        }
        public static string DetermineDirectionImageName(UsageDetailRecord record)
        {
            return record.CallDirection == CallDirection.Outgoing ? "ki_arrow_up_right" : "ki_arrow_down_left";
        }

        public static string FormatPhoneNumber(UsageDetailRecord record, IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            var isInternationalPlan = record.PlanType != UsagePlanType.Domestic;
            return phoneNumberFormatProvider.Format(record.CallNumber, isInternationalPlan);
        }

        private static string DetermineDomesticTimeAndPlaceText(UsageDetailRecord record)
        {
            var timeOfDay = record.ActivityTimestamp.ToTimeOfDay();
            // Only voice records get a location; every other activity type shows just the time.
            if (record.ActivityType != UsageActivityType.Voice)
            {
                return timeOfDay;
            }

            var city = DetermineCity(record);
            var state = DetermineState(record);

            var timeAndPlaceStrings = new[] { city, state, timeOfDay };
            // Null or empty parts are dropped before joining, so a missing state gives "<city>,
            // <time>" with no doubled delimiter; the timeOfDay variable is reused to hold the
            // joined result.
            timeOfDay = string.Join(TimeAndPlaceDelimiter, timeAndPlaceStrings.Where(s => !string.IsNullOrEmpty(s)));

            return timeOfDay;
        }

        internal static string DetermineWifiAndInternationalImageName(bool IsWifi)
        {
            if (IsWifi)
                return "ki_wifi";
            else
                return "ki_internet";
        }

        private static string DetermineInternationalTimeAndPlaceText(UsageDetailRecord record)
        {
            var timeOfDay = record.ActivityTimestamp.ToTimeOfDay();
            var country = DetermineCountry(record);

            var timeAndPlaceStrings = new[] { country, timeOfDay };
            // When the country is null or empty, the result is just the time.
            var timeAndPlace = string.Join(TimeAndPlaceDelimiter, timeAndPlaceStrings.Where(s => !string.IsNullOrEmpty(s)));

            return timeAndPlace;
        }

        private static string DetermineCity(UsageDetailRecord record)
        {
            return record.CallDirection == CallDirection.Outgoing ? record.ToCity : record.FromCity;
        }

        private static string DetermineState(UsageDetailRecord record)
        {
            return record.CallDirection == CallDirection.Outgoing ? record.ToState : record.FromState;
        }

        public static string DetermineCountry(UsageDetailRecord record)
        {
            return record.CallDirection == CallDirection.Outgoing ? record.ToCountry : record.FromCountry;
        }

        public static string DeterminePhoneNoOrCountry(UsageDetailRecord record, IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            // Data rows show ToCountry regardless of CallDirection, unlike DetermineCountry, which
            // switches to FromCountry for records that are not outgoing.
            return record.ActivityType == UsageActivityType.Data ? record.ToCountry : FormatPhoneNumber(record, phoneNumberFormatProvider);
        }

    }
}
