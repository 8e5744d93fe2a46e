/*
 * Shows a URL in a WebFragment. NewIntent stores the string under "_url", and RetrieveExtras reads
 * it with Android's GetStringExtra after the base extras. ConfigureFragments runs base setup, then
 * adds a WebFragment built from the URL when none is found.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using static AndroidX.Browser.CustomTabs.CustomTabsIntent;
using Android.Content.PM;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebActivity : BaseActivity
    {
        #region Private fields

        string _url;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context, string url)
        {
            var intent = new Intent(context, typeof(WebActivity));
            intent.PutExtra(nameof(_url), url);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            // GetStringExtra returns null when the key is absent, so an intent not built by
            // NewIntent leaves _url null, and that null reaches WebFragment.NewInstance.
            _url = Intent.GetStringExtra(nameof(_url));
        }

        protected override void ConfigureFragments()
        {
            // Base setup runs before this screen's fragment is looked up or added.
            base.ConfigureFragments();

            var fragment = FindFragment<WebFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = WebFragment.NewInstance(_url);
                AddFragment<WebViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
