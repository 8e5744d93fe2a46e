/*
 * Validates a text field's trimmed input against its TextInputValidationType and picks the error
 * message for the first failed check. ValidateUserInput runs the checks in order: presence, then
 * the pattern from TextInputValidationRegexUtil, then card expiry. The two message helpers map
 * each type to its entry in TextInputValidationErrorMessages. The field itself is changed only
 * through FailValidation.
 */
using System;
using System.Globalization;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class TextInputValidationUtil
    {
        /// <summary>
        /// Checks the field's text against its validation type. On a failure the field gets the
        /// type's message, unless the check runs while typing (isAutomatic), which only reports
        /// the result.
        /// </summary>
        public static bool ValidateUserInput(ValidatableTextFieldViewModel textField, bool isAutomatic = false)
        {
            // Null text counts as empty, and trimming makes whitespace-only input fail as nothing
            // entered; the later checks also see the trimmed text.
            var userInput = textField.TextValue?.Trim() ?? string.Empty;
            var validationType = textField.ValidationType;
            string failMessage = null;

            // These two types pass every check, even when the field is empty.
            if (validationType == TextInputValidationType.None || validationType == TextInputValidationType.ExternalComponent)
            {
                return true;
            }

            // Checks stop at the first failure, so empty text never reaches the regex, and Default
            // needs only non-empty text. The expiry test runs only on CCExpDate text that already
            // matched its pattern.
            if (userInput.Length == 0)
            {
                failMessage = NothingEnteredMessage(validationType);
            }
            else if (validationType != TextInputValidationType.Default && !TextInputValidationRegexUtil.RegexMatches(userInput, validationType))
            {
                failMessage = BadRegexMessage(validationType);
            }
            else if (validationType == TextInputValidationType.CCExpDate && IsExpired(userInput))
            {
                failMessage = TextInputValidationErrorMessages.CCExpDate.Expired;
            }
            else
            {
                return true;
            }

            // isAutomatic suppresses only the message; the return value is the same either way.
            if (!isAutomatic)
            {
                textField.FailValidation(failMessage);
            }

            return false;
        }

        /// <summary>
        /// A MM/YY date is good through the last day of its month.
        /// </summary>
        private static bool IsExpired(string expirationDate)
        {
            var date = DateTime.ParseExact(expirationDate, "MM/yy", CultureInfo.InvariantCulture);
            // The parsed date is the first of the month, so for 04/yy one month later is the first
            // of May, and the card counts as expired from that day.
            return date.AddMonths(1) <= DateTime.Today;
        }

        private static string NothingEnteredMessage(TextInputValidationType validationType)
        {
            switch (validationType)
            {
                case TextInputValidationType.ZipCode: return TextInputValidationErrorMessages.ZipCode.NothingEntered;
                case TextInputValidationType.CCSecurityCode: return TextInputValidationErrorMessages.CCSecurityCode.NothingEntered;
                case TextInputValidationType.CCNumber: return TextInputValidationErrorMessages.CCNumber.NothingEntered;
                case TextInputValidationType.State: return TextInputValidationErrorMessages.State.NothingEntered;
                case TextInputValidationType.PhoneNumber: return TextInputValidationErrorMessages.PhoneNumber.NothingEntered;
                case TextInputValidationType.SSN: return TextInputValidationErrorMessages.SSN.NothingEntered;
                case TextInputValidationType.TINorEIN: return TextInputValidationErrorMessages.TINorEIN.NothingEntered;
                // Types with no nothing-entered message, such as CCExpDate, reuse their bad-format
                // message, and Default gets null from BadRegexMessage.
                default: return BadRegexMessage(validationType);
            }
        }

        private static string BadRegexMessage(TextInputValidationType validationType)
        {
            switch (validationType)
            {
                case TextInputValidationType.ZipCode: return TextInputValidationErrorMessages.ZipCode.BadRegex;
                case TextInputValidationType.CCExpDate: return TextInputValidationErrorMessages.CCExpDate.BadRegex;
                case TextInputValidationType.CCSecurityCode: return TextInputValidationErrorMessages.CCSecurityCode.BadRegex;
                case TextInputValidationType.CCNumber: return TextInputValidationErrorMessages.CCNumber.BadRegex;
                case TextInputValidationType.State: return TextInputValidationErrorMessages.State.BadRegex;
                case TextInputValidationType.PhoneNumber: return TextInputValidationErrorMessages.PhoneNumber.BadRegex;
                case TextInputValidationType.SSN: return TextInputValidationErrorMessages.SSN.BadRegex;
                case TextInputValidationType.TINorEIN: return TextInputValidationErrorMessages.TINorEIN.BadRegex;
                // Default and any unlisted type get null, and ValidateUserInput passes that null
                // on to FailValidation.
                default: return null;
            }
        }
    }
}
