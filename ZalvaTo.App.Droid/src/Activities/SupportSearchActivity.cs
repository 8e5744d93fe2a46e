/*
 * Hosts the support search screen with no extras, no support action bar and no back-press
 * tracking. ConfigureFragments adds a SupportSearchFragment only when none is found in the
 * navigation host. It then exposes that fragment's view model through GetScreenViewModel.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SupportSearchActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(SupportSearchActivity));

        #endregion

        #region Properties

        /// <summary>
        /// Both overrides return false, switching off the support action bar and back-press
        /// tracking that the base class otherwise controls.
        /// </summary>
        protected override bool DisplaySupportActionBar => false;

        protected override bool TracksBackPress => false;

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SupportSearchFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = SupportSearchFragment.NewInstance();
                AddFragment<SupportSearchViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
