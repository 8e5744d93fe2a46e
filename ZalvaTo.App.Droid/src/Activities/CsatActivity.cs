/*
 * Hosts the Csat screen. NewIntent builds an intent with no extras. ConfigureFragments puts a
 * CsatFragment in the navigation host container only when FindFragment finds none there, then
 * exposes that fragment's view model. Unlike the other screens, this class derives from
 * BaseEditFieldActivity.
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
    public class CsatActivity : BaseEditFieldActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(CsatActivity));

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<CsatFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = CsatFragment.NewInstance();
                AddFragment<CsatViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            // The lambda reads fragment.ViewModel on each call, so it returns the view model the
            // fragment holds at that moment, not the one it held at setup.
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
