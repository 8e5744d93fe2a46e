/*
 * Checks edits to a payment amount field. A replacement of empty or "0" is refused when the field
 * text, after RemoveAllNonNumerics, holds only '0' characters.
 */
using System.Linq;
using ZalvaTo.Lib.Core.Extensions;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class CurrencyAmountUtil
    {
        public static bool PaymentAmountFormatIsValid(string textfieldText, string replacementText)
        {
            if(replacementText == string.Empty || replacementText == "0")
            {
                var textWithoutNonNumerics = textfieldText.RemoveAllNonNumerics();

                // An empty result also fails, because a count of 0 equals a length of 0.
                if(textWithoutNonNumerics.Count(c => c == '0') == textWithoutNonNumerics.Length)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool PaymentAmoutInputIsValid(string replacementText)
        {
            return replacementText.IsNumbersOrWhiteSpaceOrEmpty();
        }
    }
}
