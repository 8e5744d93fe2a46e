using System;
using System.Globalization;

namespace ZalvaTo.Lib.Core.Extensions
{
    /// <summary>
    /// Decimal extensions.
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        /// Converts the decimal to the amount with dollar sign string format.
        /// </summary>
        /// <param name="amount">The amount.</param>
        /// <param name="removeCentsIfWholeDollarAmount"></param>
        /// <returns>Amount with dollar sign</returns>
        public static string ToAmountWithDollarSignString(this decimal amount, bool removeCentsIfWholeDollarAmount = false)
        {
            return amount
                .ToString("C", CultureInfo.CreateSpecificCulture("en-US"))
                .TrimCentsIfWholeDollarAmount(removeCentsIfWholeDollarAmount);
        }

        /// <summary>
        /// Converts the decimal to the negative amount with dollar sign string format.
        /// </summary>
        /// <param name="amount">The amount.</param>
        /// <param name="removeCentsIfWholeDollarAmount"></param>
        /// <returns>Amount with dollar sign</returns>
        public static string ToNegativeAmountWithDollarSignString(this decimal amount, bool removeCentsIfWholeDollarAmount = false)
        {
            CultureInfo culture = CultureInfo.CreateSpecificCulture("en-US");
            // CreateSpecificCulture returns a fresh writable culture, so this change affects only
            // this call. Pattern 1 is "-$n", so -12.5 gives "-$12.50".
            culture.NumberFormat.CurrencyNegativePattern = 1;

            return string
                .Format(culture, "{0:C}", amount)
                .TrimCentsIfWholeDollarAmount(removeCentsIfWholeDollarAmount);
        }

        /// <summary>
        /// Converts the decimal to the amount without symbol string format.
        /// </summary>
        /// <param name="amount">The amount.</param>
        /// <param name="removeCentsIfWholeDollarAmount"></param>
        /// <returns>Amount with no currency sign</returns>
        public static string ToAmountWithoutSymbolString(this decimal amount, bool removeCentsIfWholeDollarAmount = false)
        {
            // "N" gives two decimals and comma grouping, e.g. 1234.5 gives "1,234.50", with no
            // currency symbol.
            return amount
                .ToString("N", CultureInfo.InvariantCulture)
                .TrimCentsIfWholeDollarAmount(removeCentsIfWholeDollarAmount);
        }

        /// <summary>
        /// Format a decimal for display
        /// </summary>
        /// <param name="value">The number to format for display</param>
        /// <param name="decimalPlaces">The number of decimal  rounding it should be rounded to </param>
        /// <returns>A formatted decimal point number with some rounding</returns>
        public static string ToDecimalPlaces(this decimal value, int decimalPlaces = 2)
        {
            // "F" rounds and never groups, e.g. 1234.567 with 2 places gives "1234.57".
            return (value).ToString($"F{decimalPlaces}", CultureInfo.CreateSpecificCulture("en-US"));
        }

        /// <summary>
        /// Format a decimal up to a specified number of decimal places
        /// Similar to a Floor function on a decimal
        /// </summary>
        /// <param name="value">The decimal to format</param>
        /// <param name="decimalPlaces">The number of decimal places to round to </param>
        /// <returns>The formatted decimal as string</returns>
        public static string ToDecimalPointsWithoutRounding(this decimal value, int decimalPlaces = 2)
        {
            // Floor goes toward negative infinity, so 1.239 gives 1.23 and -1.231 gives -1.24.
            // Default formatting drops trailing zeros, so 1.50 prints as "1.5".
            return (Math.Floor(value * (decimal)Math.Pow(10, decimalPlaces)) / (decimal)Math.Pow(10, decimalPlaces)).ToString(CultureInfo.CreateSpecificCulture("en-US"));

        }

        public static string ToDecimalPointsWithoutRoundingwithDollarSign(this decimal value, int decimalPlaces = 2)
        {
            // The same floor as above, formatted as en-US currency.
            return (Math.Floor(value * (decimal)Math.Pow(10, decimalPlaces)) / (decimal)Math.Pow(10, decimalPlaces)).ToString("C", CultureInfo.CreateSpecificCulture("en-US"));
        }

        /// <summary>
        /// Trims the cents if whole dollar amount.
        /// </summary>
        /// <param name="formattedString">The formatted string.</param>
        /// <param name="shouldTrim">if set to <c>true</c> [should trim].</param>
        /// <returns>Trimmed String</returns>
        public static string TrimCentsIfWholeDollarAmount(this string formattedString, bool shouldTrim)
        {
            if (!shouldTrim)
            {
                return formattedString;
            }

            // Removes every ".00" in the string, not only a trailing one. "$1,000.00" becomes
            // "$1,000", while "$12.50" is unchanged.
            return formattedString.Replace(".00", string.Empty);
        }

        /// <summary>
        /// Checks the amount to determine if it's valid.
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="maxAmount"></param>
        /// <param name="minimumAmount"></param>
        /// <returns></returns>
        public static bool CheckValidRange(this decimal amount, decimal maxAmount, decimal minimumAmount = 1.00m)
        {
            // Both bounds are inclusive. The minimum defaults to 1.00, so 0.50 fails unless a
            // lower minimum is passed.
            return amount <= maxAmount && amount >= minimumAmount;
        }

        /// <summary>
        /// Determine if amount is a non-negative number.
        /// </summary>
        /// <param name="amount"></param>
        public static bool IsPositiveOrZero(this decimal amount)
        {
            return amount >= 0m;
        }
    }
}
