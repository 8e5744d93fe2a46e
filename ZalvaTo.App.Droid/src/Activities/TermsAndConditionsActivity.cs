/*
 * Hosts the terms and conditions screen with the support action bar turned off. NewIntent carries
 * no extras. ConfigureFragments adds a TermsAndConditionsFragment only when none is found, then
 * exposes its view model.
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
    public class TermsAndConditionsActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(TermsAndConditionsActivity));

        #endregion

        #region Properties

        protected override bool DisplaySupportActionBar => false;

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            // A fragment already in the navigation host container is reused, so no duplicate is
            // added.
            var fragment = FindFragment<TermsAndConditionsFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = TermsAndConditionsFragment.NewInstance();
                AddFragment<TermsAndConditionsViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
