using System;
using System.Globalization;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Converts the double value to a specified string of decmial places
        /// </summary>
        /// <param name="value">The number to be converted</param>
        /// <param name="decimalPlaces">Number of decimal places to round to</param>
        /// <returns>The double rounded to specified decimal places</returns>
        public static string ToDoubleWithDecimalPoints(this double value, int decimalPlaces = 2)
        {
            // "F" rounds and never groups, e.g. 1.236 with 2 places gives "1.24".
            return (value).ToString($"F{decimalPlaces}", CultureInfo.CreateSpecificCulture("en-US"));
        }

        /// <summary>
        /// Converts the double value to a specified string of decmial places without rounding
        /// </summary>
        /// <param name="value">The number to be converted</param>
        /// <param name="decimalPlaces">Number of decimal places to have</param>
        /// <returns>The double rounded to specified decimal places</returns>
        public static string ToDoubleWithDecimalPointsWithoutRounding(this double value, int decimalPlaces = 2)
        {
            // Floor goes toward negative infinity, so -1.231 gives "-1.24". Default formatting
            // drops trailing zeros, so 3.0 prints as "3".
            double factor = Math.Pow(10, decimalPlaces);
            double floored = Math.Floor(value * factor);
            if ((floored + 1) / factor <= value)
            {
                floored += 1;
            }
            return (floored / factor).ToString(CultureInfo.CreateSpecificCulture("en-US"));
        }
    }
}
