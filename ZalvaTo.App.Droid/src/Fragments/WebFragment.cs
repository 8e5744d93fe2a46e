/*
 * Shows a web page in a WebView. NewInstance stores the URL in the argument bundle,
 * RetrieveArguments reads it back into _url, and CreateViewModel passes it to the view model.
 * SetupControls then loads ViewModel.URL. RetrieveArguments must run before CreateViewModel, or
 * the view model would receive a null URL.
 */
using System.Reactive;
using Android.Views;
using Android.OS;
using Android.Webkit;

using ZalvaTo.Lib.Core.ViewModels.Screens;

using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Fragments
{
    public class WebFragment : BaseFragment<WebViewModel>
    {
        private string _url;
		private WebView _webView;

		protected override int FragmentLayout { get { return Resource.Layout.fragment_web; } }

        protected override bool DisplaysUpArrow { get { return true; } }

        public static WebFragment NewInstance(string url)
        {
            var args = new Bundle();

            // The arguments bundle survives fragment recreation. The key must match the one read
            // in RetrieveArguments.
            args.PutString("_url", url);

            var fragment = new WebFragment { Arguments = args };

            return fragment;
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _url = Arguments.GetString("_url");
        }

        protected override WebViewModel CreateViewModel()
        {
            return WebViewModel.NewInstance(_url);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _webView, Resource.Id.webView);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _webView.Settings.JavaScriptEnabled = true;
            // A plain WebViewClient keeps links that are followed inside this WebView instead of
            // handing them to an external browser.
            _webView.SetWebViewClient(new WebViewClient());
            _webView.LoadUrl(ViewModel.URL);
        }
	}
}
