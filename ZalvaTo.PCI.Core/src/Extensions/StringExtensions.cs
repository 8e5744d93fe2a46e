using ZalvaTo.Lib.Core.Models;
using System.Security;

namespace ZalvaTo.PCI.Core.Extensions
{
    /// <summary>
    /// Utility class that handles C# and JS related wrapper methods.
    /// </summary>
    public static class StringExtensions
    {
		public static SecureString CreateSecureString(this string pciString)
		{
			var secureString = new SecureString();
			
			// A null input throws here; an empty string gives an empty secure string.
			var pciChars = pciString.ToCharArray();
			foreach (var pciChar in pciChars)
			{
				// The secure string is left writable, and the caller owns and must dispose it.
				secureString.AppendChar(pciChar);
			}

			return secureString;
        }

        public static string UnEscapeJSResult(this string result)
        {
            //Fix Javascript result escaping in the results sent back to C#
            var resultString = result.Replace("\"", "");
            resultString = resultString.Replace("[", "");
            resultString = resultString.Replace("]", "");

            return resultString;
        }

    }
}
