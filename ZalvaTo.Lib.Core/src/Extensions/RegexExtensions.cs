/*
 * String extensions that test or clean text with regular expressions: extracting links, validating
 * email, phone and version formats, stripping characters, and classifying card numbers by prefix
 * and length. Each method builds its pattern inline and calls the static Regex methods, which
 * throw ArgumentNullException for a null input.
 */
using System;
using System.Text.RegularExpressions;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class RegexExtensions
    {
        /// <summary>
        /// Joins every matched link with no separator, so two links come back run together as one
        /// string; no match gives an empty string.
        /// </summary>
        public static string ExtractWebLink(this string text)
        {
            // extract all web links from text
            var result = string.Empty;
            var regex = @"(http|ftp|https):\/\/([\w\-_]+(?:(?:\.[\w\-_]+)+))([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?";
            // find matches using regex above
            var matches = Regex.Matches(text, regex);
            foreach (var match in matches)
            {
                // add all web links to single result string
                result += match?.ToString();
            }
			return result;
		}

        public static bool IsEmailValid(this string email)
        {
            var emailRegex = @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*" + @"@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$";
            return Regex.IsMatch(email, emailRegex);
        }

        public static bool IsPhoneNumberValid(this string phoneNumber)
        {
            // Accepts ten digits whose area code does not start with 0, optionally in parentheses
            // and with a space, dot or dash between groups; for example "(555) 123-4567" and
            // "555.123.4567" both match.
            var regex = "^(?:(?:\\(\\s?([1-9][0-9]{2})\\s?\\)|([1-9][0-9]{2}))(?:\\s?[.-]?\\s?)?)([0-9]{3})(?:\\s?[.-]?\\s?)?([0-9]{4})$";
            return Regex.IsMatch(phoneNumber, regex);
        }

        public static bool IsValidMajorVersion(this string version)
        {
            var regex = "^\\d+$";
            // Digits only, with no dot: "12" passes, while "12.0" and "" fail.
            return Regex.IsMatch(version, regex);
        }

        public static bool IsValidMinorVersion(this string version)
        {
            var regex = "^\\d+\\.\\d+$";
            return Regex.IsMatch(version, regex);
        }

        public static bool IsNumbersOrWhiteSpaceOrEmpty(this string searchString)
        {
            // Matches an empty or all-whitespace string, or digits only; a mix of digits and
            // spaces, such as "1 2", fails.
            var regex = @"^(\s*|\d+)$";
            return Regex.IsMatch(searchString, regex);
        }

        public static string RemoveAllNonNumerics(this string searchString)
        {
            var regex = "[^0-9]";
            // Keeps only the ASCII digits; for example "(555) 123-4567" becomes "5551234567".
            return Regex.Replace(searchString, regex, string.Empty, RegexOptions.Compiled);
        }

        public static string RemoveAllPunctuationKeepWhiteSpace(this string searchString)
        {
            var regex = "[^a-zA-Z0-9\\s]";
            return Regex.Replace(searchString, regex, string.Empty);
        }

        /// <summary>
        /// The four patterns start with different digits (4, 5, 3, 6), so at most one can match.
        /// The input must be digits only, with no spaces or dashes. For example, a 15-digit number
        /// starting 37 is American Express.
        /// </summary>
        public static CreditCardType GetCreditCardType(this string creditCardNumber)
        {
            var visaRegex = "^4[0-9]{12}(?:[0-9]{3})?$";
            var mcRegex = "^5[1-5][0-9]{14}$";
            var amexRegex = "^3[47][0-9]{13}$";
            var discoverRegex = "^6(?:011|5[0-9]{2})[0-9]{12}$";

            bool isVisa = Regex.IsMatch(creditCardNumber, visaRegex);
            bool isMC = Regex.IsMatch(creditCardNumber, mcRegex);
            bool isAMEX = Regex.IsMatch(creditCardNumber, amexRegex);
            bool isDiscover = Regex.IsMatch(creditCardNumber, discoverRegex);

            if (isVisa)
            {
                return CreditCardType.Visa;
            }
            else if (isMC)
            {
                return CreditCardType.MasterCard;
            }
            else if (isAMEX)
            {
                return CreditCardType.AmericanExpress;
            }
            else if (isDiscover)
            {
                return CreditCardType.Discover;
            }
            return CreditCardType.Unknown;
        }
    }
}
