/*
 * Hosts the permission prompt screen and forwards runtime permission results to its view model.
 * ConfigureFragments adds a PermissionsContextPromptsFragment when none is found and sets
 * GetScreenViewModel. OnRequestPermissionsResult later calls that delegate to reach the view
 * model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using static AndroidX.Browser.CustomTabs.CustomTabsIntent;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PermissionsContextPromptsActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(PermissionsContextPromptsActivity));

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<PermissionsContextPromptsFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = PermissionsContextPromptsFragment.NewInstance();
                AddFragment<PermissionsContextPromptsViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        /// <summary>
        /// Any request code triggers the handler, and the handler is called with no arguments, so
        /// the permissions and grant results are not passed on. The as cast with ?. skips the call
        /// when the screen view model is null or of another type.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Base handling of the result runs before the view model is notified.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            (GetScreenViewModel() as PermissionsContextPromptsViewModel)?.HandleOnPhoneAndLocationPermissionsResultAfterUserInteraction();
        }

        #endregion
    }
}
