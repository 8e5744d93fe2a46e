/*
 * Shows the screen for turning off biometric sign-in by hosting a
 * DisableSignInWithBiometricsFragment in the dynamic_fragment container. The fragment is looked up
 * first, so one restored after recreation is reused rather than added a second time, and
 * GetScreenViewModel is pointed at its view model.
 */
using Android.Content;
using Android.Views;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.Activity(Label = "")]
    public class DisableSignInWithBiometricsActivity : BaseActivity
    {
        #region Activity Methods
        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(DisableSignInWithBiometricsActivity));
            return intent;
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<DisableSignInWithBiometricsFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                fragment = DisableSignInWithBiometricsFragment.NewInstance();
                AddFragment<DisableSignInWithBiometricsViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            // The closure reads fragment.ViewModel on every call, whether the fragment was found
            // or newly created.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
