/*
 * Turns an InternationalRates record into display values for talk, text and data, choosing between
 * the ILD figures and the roaming figures by the isILD flag. The rate-text methods return a (text,
 * showDollarSign) pair, so the caller decides whether to show a currency sign; when the needed
 * rate is null they return the NA string with false. The information-text methods build a whole
 * line of header, dollar sign, rate and unit, then replace every "/" in it with the localized Per
 * word between spaces. Under ILD, text is always free and data is always empty; only talk reads
 * IldMinutes.
 */
using System;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class InternationalRatesUtil
    {
        /// <summary>
        /// For ILD only the minute rate counts; for roaming, a value in any one of minutes,
        /// messages or data is enough. countryRates must be non-null here, unlike in the
        /// information-text methods, which reach it through ?.
        /// </summary>
        public static bool IsServiceAvailable(InternationalRates countryRates, bool isILD)
        {
            bool isServiceAvailable = false;
            if (isILD)
            {
                isServiceAvailable |= countryRates.IldMinutes.HasValue;
            }
            else
            {
                isServiceAvailable |= countryRates.RoamingMinutes.HasValue ||
                    countryRates.RoamingMessages.HasValue ||
                    countryRates.RoamingData.HasValue;
            }
            return isServiceAvailable;
        }

        public static (string text, bool showDollarSign) GetTalkRateText(InternationalRates internationalRates, bool isILD)
        {
            if (isILD && internationalRates.IldMinutes != null)
            {
                return (internationalRates.IldMinutes?.ToDoubleWithDecimalPoints(), true);
            }
            else if (!isILD && internationalRates.RoamingMinutes != null)
            {
                return (internationalRates.RoamingMinutes?.ToDoubleWithDecimalPoints(), true);
            }
            else
            {
                return (LocalizedStrings.InternationalRates_NA, false);
            }
        }

        public static (string text, bool showDollarSign) GetTextRateText(InternationalRates internationalRates, bool isILD)
        {
            if (isILD)
            {
                // Under ILD, texts are reported as free with no dollar sign, whatever
                // RoamingMessages holds.
                return (LocalizedStrings.InternationalRates_Free, false);
            }
            else if (isILD || internationalRates.RoamingMessages == null)
            {
                return (LocalizedStrings.InternationalRates_NA, false);
            }
            else
            {
                return (internationalRates.RoamingMessages?.ToDoubleWithDecimalPoints(), true);
            }
        }

        public static (string text, bool showDollarSign) GetDataRateText(InternationalRates internationalRates, bool isILD)
        {
            if (isILD)
            {
                // Data has no ILD rate, so the text is empty rather than NA.
                return (String.Empty, false);
            }
            else if (isILD || internationalRates.RoamingData == null)
            {
                return (LocalizedStrings.InternationalRates_NA, false);
            }
            else
            {
                return (internationalRates.RoamingData?.ToDoubleWithDecimalPoints(), true);
            }
        }

        public static string GetTalkInformationText(InternationalRates internationalRates, bool isILD)
        {
            // All three candidate lines are built before the choice; with a null
            // internationalRates the ?. chains leave the rate blank in the unused lines, and both
            // flags below come out false, which selects the unavailable line.
            string ildInformation = $"{LocalizedStrings.InternationalRates_Talk_LineHeader} {LocalizedStrings.DollarSign} {internationalRates?.IldMinutes?.ToDoubleWithDecimalPoints()}{LocalizedStrings.InternationalRates_Min}";
            string roamingInformation = $"{LocalizedStrings.InternationalRates_Talk_LineHeader} {LocalizedStrings.DollarSign} {internationalRates?.RoamingMinutes?.ToDoubleWithDecimalPoints()}{LocalizedStrings.InternationalRates_Min}";
            var availIld = $"{LocalizedStrings.InternationalRates_Talk_LineHeader} {LocalizedStrings.Accessibility_Unavailable}";
            bool ildServiceAvailable = internationalRates?.IldMinutes != null;
            bool roamingServiceAvailable = internationalRates?.RoamingMinutes != null;
            // ILD with a minute rate gives the ILD line, roaming with a minute rate gives the
            // roaming line, and every other case gives the unavailable line.
            string text = isILD && ildServiceAvailable ? ildInformation : !isILD && roamingServiceAvailable ? roamingInformation : availIld;
            // The Replace runs over the whole built line, so any "/" in the localized header, the
            // unit or the formatted rate becomes the Per word.
            text = text.Replace("/", " " + LocalizedStrings.Per + " ");

            return text;
        }

        public static string GetMessageInformationText(InternationalRates internationalRates, bool isILD)
        {
            string freeText = $"{LocalizedStrings.InternationalRates_Text_LineHeader} {LocalizedStrings.InternationalRates_Free}";
            string roamingInformation = $"{LocalizedStrings.InternationalRates_Text_LineHeader} {LocalizedStrings.DollarSign} {internationalRates?.RoamingMessages?.ToDoubleWithDecimalPoints()}{LocalizedStrings.InternationalRates_Text}";
            string availText = $"{LocalizedStrings.InternationalRates_Text_LineHeader} {LocalizedStrings.Accessibility_Unavailable}";
            bool serviceAvailable = internationalRates?.RoamingMessages != null;
            // isILD is tested before availability, so an ILD caller gets the free line even when
            // RoamingMessages is null.
            string text = isILD ? freeText : serviceAvailable ? roamingInformation : availText;
            text = text.Replace("/", " " + LocalizedStrings.Per + " ");

            return text;
        }

        public static string GetDataInformationText(InternationalRates internationalRates, bool isILD)
        {
            string roamingInformation = $"{LocalizedStrings.InternationalRates_Data_LineHeader} {LocalizedStrings.DollarSign} {internationalRates?.RoamingData?.ToDoubleWithDecimalPoints()}{LocalizedStrings.InternationalRates_Mb}";
            string availMessages = $"{LocalizedStrings.InternationalRates_Data_LineHeader} {LocalizedStrings.Accessibility_Unavailable}";
            bool serviceAvailable = internationalRates?.RoamingData != null;
            // Under ILD the result is an empty string, which the Replace below leaves empty.
            string text = isILD ? string.Empty : serviceAvailable ? roamingInformation : availMessages;
            text = text.Replace("/", " " + LocalizedStrings.Per + " ");

            return text;
        }
    }
}
