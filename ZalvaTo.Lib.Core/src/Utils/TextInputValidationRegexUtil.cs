/*
 * Validates user input against a fixed pattern chosen by validation type. None accepts any input
 * without running a regex.
 */
using System.Text.RegularExpressions;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class TextInputValidationRegexUtil
    {
        public static bool RegexMatches(string userInput, TextInputValidationType validationType)
        {
            var result = true;
            if (validationType != TextInputValidationType.None)
            {
                var pattern = RegexPatternForValidationType(validationType);
                // Every pattern is anchored with ^ and $, so the whole input must fit. A type with
                // no pattern yields null, which Regex.Match rejects with ArgumentNullException.
                result = Regex.Match(userInput, pattern).Success;
            }
            return result;
        }

        private static string RegexPatternForValidationType(TextInputValidationType validationType)
        {
            switch (validationType)
            {
                case TextInputValidationType.ZipCode:
                    return "^[0-9]{5}$";

                case TextInputValidationType.CCExpDate:
                    // Month 01 to 12, a slash, then two digits: "07/25" matches, but "13/25" and
                    // "7/25" do not.
                    return @"^((0[1-9])|(1[0-2]))\/(\d{2})$";

                case TextInputValidationType.CCSecurityCode:
                    return "^([0-9]{3,4})$";

                case TextInputValidationType.CCNumber:
                    // Accepts 15 to 17 digits with no spaces or dashes.
                    return "^([0-9]{15,17})$";

                case TextInputValidationType.ContactInfoVerificationCode:
                    return "^[0-9]{6}$";

                case TextInputValidationType.State:
                    // Any two characters pass, letters or not.
                    return "^.{2}$";

                case TextInputValidationType.PhoneNumber:
                    return "^[0-9]{10}$";

                case TextInputValidationType.SSN:
                    return "^[0-9]{4}$";

                case TextInputValidationType.TINorEIN:
                    return "^[0-9]{9}$";

                default:
                    return null;
            }
        }
    }
}
