/*
 * Shows biometric enrollment and carries one flag through the intent that tells the fragment
 * whether enrollment is enabled in settings. The flag defaults to false both in NewIntent and when
 * the extra is absent on read. ConfigureFragments reuses or creates the fragment in
 * dynamic_fragment and points GetScreenViewModel at its view model.
 */
using Android.Content;
using Android.Views;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EnrollInBiometricsActivity : BaseActivity
    {
        #region Variables
        private bool _isEnabledInSettings;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, bool isEnabledInSettings = false)
        {
            var intent = new Intent(context, typeof(EnrollInBiometricsActivity));
            intent.PutExtra("_isEnabledInSettings", isEnabledInSettings);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            // Reads the same key that NewIntent writes; a missing extra yields false.
            _isEnabledInSettings = this.Intent.GetBooleanExtra("_isEnabledInSettings", false);
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<EnrollInBiometricsFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // The flag affects only a newly created fragment; one restored after recreation
                // keeps its own.
                fragment = EnrollInBiometricsFragment.NewInstance(_isEnabledInSettings);
                AddFragment<EnrollInBiometricsViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
