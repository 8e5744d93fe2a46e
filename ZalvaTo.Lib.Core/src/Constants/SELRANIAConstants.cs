/*
 * Holds a URI scheme and host as compile-time string constants.
 */
namespace ZalvaTo.Lib.Core.Constants
{
	public class SELRANIAConstants
    {
        public const string Schema = "zalvato";
        public const string Host = "mobile.app.example";
    }
}
