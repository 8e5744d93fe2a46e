/*
 * Trims ZIP codes to their first five characters and builds a city, state and ZIP line from the
 * parts.
 */
using ZalvaTo.Lib.Core.Extensions;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    ///  Util for mobile specific formatting of address data.
    /// </summary>
    public static class AddressUtil
    {
        public static string FormatZipCode(string zipCode)
        {
            // Null, empty or short values come back unchanged, while "12345-6789" becomes "12345".
            if(!string.IsNullOrEmpty(zipCode) && zipCode.Length > 5)
            {
                return zipCode.Substring(0, 5);
            }
            return zipCode;
        }

        public static string FormatCityStateZip(string city, string state, string zip)
        {
            return StringExtensions.ConditionalTextInterpolation(city, ",", $"{state} {FormatZipCode(zip)}");
        }
    }
}
