/*
 * Hosts the sign-in screen with the support action bar turned off. NewIntent carries no extras.
 * ConfigureFragments adds a SignInFragment to the navigation host only when FindFragment finds
 * none, then points GetScreenViewModel at that fragment's view model.
 */
using Android.App;
using Android.Content;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Android.Content.PM;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SignInActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(SignInActivity));

        #endregion

        #region Properties

        protected override bool DisplaySupportActionBar => false;

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SignInFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = SignInFragment.NewInstance();
                AddFragment<SignInViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            // Evaluated on each call, so it reflects the fragment's current ViewModel.
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
