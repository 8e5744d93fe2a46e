/*
 * Hosts the connection manager setup screen and takes no extras. ConfigureFragments adds a
 * SetConnectionManagerFragment to the navigation host only when none is found there. It then sets
 * GetScreenViewModel to read that fragment's view model.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Android.Content.PM;
using Android.App;
using Android.Content;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SetConnectionManagerActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(SetConnectionManagerActivity));

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            // A fragment found here is reused as it is; only a null result leads to a new one
            // being created and added.
            var fragment = FindFragment<SetConnectionManagerFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = SetConnectionManagerFragment.NewInstance();
                AddFragment<SetConnectionManagerViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
