/*
 * Encrypts a card number and CVV by running JavaScript in an Android WebView. NewInstance takes a
 * provider from the dependency container and attaches the WebView that EncryptPanAndCVV needs.
 * That method enables JavaScript, fetches a key through the client, loads the key's script
 * followed by the resource file's script into the page, then calls ProtectPANandCVV through
 * WebViewJSFunction. The comma-separated reply is split into an EncryptedResults that also carries
 * the key's id and phase.
 */
using System.Security;
using System.Threading.Tasks;
using Android.Webkit;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.PCI.Core;
using ZalvaTo.PCI.Core.Clients.Interfaces;
using ZalvaTo.PCI.Core.Extensions;
using ZalvaTo.PCI.Core.Managers.Interfaces;

namespace ZalvaTo.PCI.Android.WebViewJavaScript
{
	public class WebViewJSProvider
	{
		private const string PROTECT_PAN_AND_CVV_METHOD_SIGNATURE = "ProtectPANandCVV";
		private readonly IPCIResourceFileManager _pciResourceFileManager;
		private readonly IPCIAppClient _pciAppClient;

		private WebView _webView;

		/// <summary>
		/// Set by GetEncryptedKey on each encryption and read afterwards for KeyID and KeyPhase.
		/// </summary>
		private PCIKeyDTO _pciKey;

		private readonly string TAG = nameof(WebViewJSProvider);

		/// <summary>
		/// Initializes a new provider.
		/// </summary>
		public WebViewJSProvider(
			IPCIResourceFileManager pciResourceFileManager,
			IPCIAppClient pciAppClient)
		{
			_pciResourceFileManager = pciResourceFileManager;
			_pciAppClient = pciAppClient;
		}

		public static WebViewJSProvider NewInstance(WebView webView)
		{
			var provider = DependencyContainer.Get<WebViewJSProvider>();
			provider._webView = webView;

			return provider;
		}

		public async Task<EncryptedResults> EncryptPanAndCVV(SecureString pan, SecureString cvv)
		{
			try
			{
				_webView.Settings.AllowUniversalAccessFromFileURLs = true;
				_webView.Settings.JavaScriptEnabled = true;
				_webView.SetWebChromeClient(new WebChromeClient());

				// Setup the function and inject the javascript in the webview
				var function = new WebViewJSFunction(_webView);
				var jsFunction = await GetEncryptedKey();
				_webView.LoadUrl($"javascript: {jsFunction}{_pciResourceFileManager?.ChaseEncryptionJSContent}");

				// Call the javascript methods and await the results
				_webView.AddJavascriptInterface(function, PROTECT_PAN_AND_CVV_METHOD_SIGNATURE);
				var results = await function.EncryptPANandCVV(pan, cvv);

				// Format the results
				var formattedResults = results.Split(',');
				// Reads the reply by position: for "a,b,c", a is the card number, b the CVV and c
				// the crypt card; a reply with fewer than three parts throws here and is logged
				// and rethrown below.
				var encryptedResults = new EncryptedResults()
				{
					EncryptedCardNumber = formattedResults[0],
					EncryptedCvv = formattedResults[1],
					CryptCard = formattedResults[2],
					KeyID = _pciKey.Id,
					KeyPhase = _pciKey.Phase.ToString()
				};

				return encryptedResults;
			}
			catch (System.Exception ex)
			{
				Logger.Error(TAG, $"EncryptPanAndCVV() Failed: ", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Asynchronously prepares the JS function with the correct
		/// public key returned from the server.
		/// </summary>
		/// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
		private async Task<string> GetEncryptedKey()
		{
			// Keeps the fetched key in _pciKey before building its script, so the results can
			// carry its Id and Phase.
			var response = await _pciAppClient?.GetKey();
			_pciKey = response;
			return _pciKey.JSFunction();
		}
	}
}
