/*
 * Builds a call to the page's ProtectPANandCVV function with the card number and CVV as quoted
 * string literals, runs it in the given WebView, and awaits the value the script returns through a
 * WebViewJSResult callback, logging and rethrowing any failure.
 */
using System;
using System.Threading.Tasks;
using Android.Webkit;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.PCI.Core.Extensions;

namespace ZalvaTo.PCI.Android.WebViewJavaScript
{
	public class WebViewJSFunction : Java.Lang.Object
	{
		private readonly WebView _view;
		private readonly string TAG = nameof(WebViewJSFunction);

		public WebViewJSFunction(WebView view)
		{
			_view = view;
		}

		public async Task<string> EncryptPANandCVV(System.Security.SecureString pan, System.Security.SecureString cvv)
		{
			try
			{
				var results = new WebViewJSResult();

				// Each value is escaped first so it stays inside its single-quoted literal; a ' in
				// the value becomes \'.
				var functionName = $"ProtectPANandCVV('{EscapeJS(pan.DecryptString())}', '{EscapeJS(cvv.DecryptString())}', true)";

				_view.EvaluateJavascript(functionName, results);

				return await results.JsValue;
			}
			catch (Exception ex)
			{
				Logger.Error(TAG, $"EncryptPANandCVV() Failed: ", ex);
				throw ex;
			}
		}

		/// <summary>
		/// A null value returns null through ?. and backslashes are doubled first, so the
		/// backslashes added later for quotes and line breaks are not doubled again.
		/// </summary>
		private static string EscapeJS(string value)
		{
			return value?
				.Replace("\\", "\\\\")
				.Replace("'", "\\'")
				.Replace("\r", "\\r")
				.Replace("\n", "\\n");
		}
	}
}
