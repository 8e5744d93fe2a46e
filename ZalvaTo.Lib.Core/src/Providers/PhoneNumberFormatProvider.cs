/*
 * Formats phone numbers for display. It tries a domestic string extension first; otherwise it adds
 * a country code prefix guessed from the raw length and formats through libphonenumber.
 */
using System;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using PhoneNumbers;

namespace ZalvaTo.Lib.Core.Providers
{
    public class PhoneNumberFormatProvider : IPhoneNumberFormatProvider
    {
        private static readonly string TAG = typeof(PhoneNumberFormatProvider).Name;
        /// <summary>
        /// Null or empty input is returned unchanged. International numbers go straight to full
        /// formatting, while domestic ones use the extension and fall back to national formatting
        /// when it returns null.
        /// </summary>
        public string Format(string rawPhoneNumber, bool isInternational = false)
        {
            if (string.IsNullOrEmpty(rawPhoneNumber))
            {
                return rawPhoneNumber;
            }

            var formattedPhoneNumber = isInternational ? FormatFullNumber(rawPhoneNumber, true) : rawPhoneNumber.FormatDomesticPhoneNumber();
            return formattedPhoneNumber ?? FormatFullNumber(rawPhoneNumber, isInternational);
        }

        /// <summary>
        /// Any exception while parsing or formatting is logged, and the raw input is returned as it
        /// was.
        /// </summary>
        private string FormatFullNumber(string rawPhoneNumber, bool isInternational)
        {
            try
            {
                var format = isInternational ? PhoneNumberFormat.INTERNATIONAL : PhoneNumberFormat.NATIONAL;
                var countryCodePrefix = GetCountryCodePrefix(rawPhoneNumber, isInternational);
                var phoneNumberWithCountryCodePrefix = countryCodePrefix + rawPhoneNumber;
                var regionCode = GetRegionCode(rawPhoneNumber);
                var phoneNumberUtil = PhoneNumberUtil.GetInstance();
                var phoneNumber = phoneNumberUtil.Parse(phoneNumberWithCountryCodePrefix, regionCode);
                return phoneNumberUtil.Format(phoneNumber, format);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "FormatFullNumber() Failed: ", ex);
                return rawPhoneNumber;
            }
        }

        /// <summary>
        /// Example: "5551234567" (10 characters) gets "+1", "15551234567" (11 characters starting
        /// with 1) gets "+", and input already starting with "+" gets nothing. Other domestic
        /// lengths get no prefix.
        /// </summary>
        private string GetCountryCodePrefix(string rawPhoneNumber, bool isInternational)
        {
            if (rawPhoneNumber.StartsWith("+", StringComparison.Ordinal))
            {
                return string.Empty;
            }

            if (isInternational)
            {
                return "+";
            }

            if (rawPhoneNumber.Length == 10)
            {
                return "+1";
            }

            if (rawPhoneNumber.Length == 11 && rawPhoneNumber.StartsWith("1", StringComparison.Ordinal))
            {
                return "+";
            }

            return string.Empty;
        }

        /// <summary>
        /// The region comes from a PhoneNumber holding only the raw input and is passed to Parse as
        /// the default region.
        /// </summary>
        private string GetRegionCode(string rawPhoneNumber)
        {
            var phoneNumber = new PhoneNumber.Builder().SetRawInput(rawPhoneNumber).Build();
            return PhoneNumberUtil.GetInstance().GetRegionCodeForNumber(phoneNumber);
        }
    }
}
