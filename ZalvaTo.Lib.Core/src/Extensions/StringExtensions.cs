/*
 * General string helpers for URLs, phone numbers, money amounts, dates and casing. Parsing and
 * formatting of money use en-US culture, so the results do not depend on the device locale. Some
 * conversions swallow failures and return a default (0, "Unknown" or default(DateTime)) instead of
 * throwing.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Web;
using System.Globalization;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Extensions
{
	public static class StringExtensions
	{
        private const string _defaultDollarAmount = "$";

        /// <summary>
        /// Adds a query parameter to the URL if the value and URL are valid, 
        /// otherwise the original URL is returned
        /// </summary>
        /// <returns>A new URL with the name and value pair added as a query parameter.</returns>
        public static string AddQueryParam(this string url, string name, string value, bool isUrlEncodedValue = false)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
            {
                return url;
            }

            // An empty parsed collection is used only so that its ToString writes the pair in
            // query form.
            NameValueCollection queryParams = HttpUtility.ParseQueryString(string.Empty);
            queryParams[name] = isUrlEncodedValue ? HttpUtility.UrlEncode(value) : value;
            // Chooses & when the URL already has a query, so "a?x=1" with y=2 gives "a?x=1&y=2";
            // the url must not be null once name and value are set.
            string urlSeperator = url.Contains("?") ? "&" : "?";

            return string.Format("{0}{1}{2}", url, urlSeperator, queryParams);
        }

        /// <summary>
        /// Formats a domestic phone number with a US or Canada country code.
        /// </summary>
        public static string FormatDomesticPhoneNumber(this string number)
        {
            // Only exactly ten digits are formatted: "5551234567" splits into "555", "123" and
            // "4567" for the localized format, and anything else returns null.
            if (string.IsNullOrEmpty(number) || !number.All(char.IsDigit) || number.Length != 10)
            {
                return null;
            }

            string prefix = number.Substring(0, 3);
            string groupNumber = number.Substring(3, 3);
            string suffix = number.Substring(6);

            return string.Format(LocalizedStrings.PhoneNumberFormat, prefix, groupNumber, suffix);
        }

        public static string PhoneNumberRawValue(this string phone)
        {
            return RegexExtensions.RemoveAllNonNumerics(phone);
        }
        
        public static string ConditionalTextInterpolation(this string firstText, string punctuation, string thirdText)
        {
            // Empty or whitespace first text also drops the punctuation: ("Hi", ",", "there")
            // gives "Hi, there", but ("", ",", "there") gives "there".
            string firstStatement = string.IsNullOrWhiteSpace(firstText) ? "" : $"{firstText}{punctuation} ";
            return string.Format("{0}{1}", firstStatement, thirdText);
        }
        
        public static string TrimLastCharacter(this string thisString)
        {
            if (string.IsNullOrEmpty(thisString))
            {
                return thisString;
            }
            // Drops the final character, so "abc," becomes "abc"; null or empty input comes back
            // unchanged.
            return thisString.Remove(thisString.Length - 1);
        }

        public static decimal GetDecimalValue(this string decimalValue)
        {
            // Strips dollar signs, then parses with en-US rules, so "$1,234.50" gives 1234.50. A
            // null input throws here, outside the try.
            decimalValue = decimalValue.Replace(_defaultDollarAmount, string.Empty);
            if (string.IsNullOrEmpty(decimalValue))
            {
                return 0.00m;
            }

            try
            {
                return decimal.Parse(decimalValue, CultureInfo.CreateSpecificCulture("en-US"));
            }
            catch
            {
                return 0.00m;
            }
        }

        [Obsolete("AccountNumberAccessibilityFormat_Deprecated is deprecated.  No replacement.")]
        public static string AccountNumberAccessibilityFormat_Deprecated(this string accountNumber)
        {
            try
            {
                // Null, whitespace or the literal "Unknown" all return "Unknown"; otherwise "123"
                // becomes "1 2 3".
                if (accountNumber.IsNullOrWhiteSpace() || accountNumber.Equals("Unknown"))
                {
                    return "Unknown";
                }
        
                // add a space between each character in the account number to make talk back read out each character.
                var newAccountNumber = "";
                foreach (char aChar in accountNumber.ToCharArray())
                {
                    newAccountNumber += aChar.ToString();
                    newAccountNumber += " ";
                }
                return newAccountNumber.Trim();
            }
            catch (Exception)
            {
                return "Unknown";
            }
        }
        
        public static string ValidatePaymentAmountFormat(this string inputText)
        {
            string formattedPaymentAmount = inputText.RemoveAllNonNumerics();
            // All zeros, or no digits at all, gives just "$". Otherwise the digits are read as
            // cents, so "12a34" gives 1234 / 100 = "$12.34". A digit string too long for decimal
            // throws.
            if (formattedPaymentAmount.Count(c => c == '0') == formattedPaymentAmount.Length)
            {
                return _defaultDollarAmount;
            }
            
            return string.Format(CultureInfo.CreateSpecificCulture("en-US"), "${0:0.00}", Convert.ToDecimal(formattedPaymentAmount) / 100);
        }
        
        public static DateTime ConvertToDateTime(this string inputText)
        {
            try
            {
                //note: assume yyyy-MM-dd format
                string[] parts = inputText.Split('-');
                // Missing parts, non-numeric parts or an impossible value such as month 13 all
                // fall to the catch; parts after the day are ignored.
                int year = Convert.ToInt32(parts[0]);
                int month = Convert.ToInt32(parts[1]);
                int day = Convert.ToInt32(parts[2]);
                return new DateTime(year, month, day);
            }
            catch (Exception)
            {
                return new DateTime();
            }
        }

        public static bool IsNotNullOrEmpty(this string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        public static bool IsNullOrEmpty(this string text)
        {
            return string.IsNullOrEmpty(text);
        }
        
        public static bool IsNullOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }
        
        public static bool IsNotNullOrWhiteSpace(this string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }
        
        public static string ToCapitalizeWords(this string value)
        {
            // Null input throws here.
            char[] array = value.ToCharArray();

            if (array.Length >= 1)
                if (char.IsLower(array[0]))
                    array[0] = char.ToUpper(array[0]);

            // Uppercases a lowercase letter that follows a space; other letters keep their case,
            // so "new york" becomes "New York" and "a-b" becomes "A-b".
            for (int i = 1; i < array.Length; i++)
                if (array[i - 1] == ' ' && char.IsLower(array[i]))
                    array[i] = char.ToUpper(array[i]);

            return new string(array);
        }
	}
}
